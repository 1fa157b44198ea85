//计时器结束之后执行的方法
public delegate void TimerEndHandle(params object[] pArgs);
