//速度发生改变的事件
public delegate void SpeedChangeHandle(int pCurSpeed, float pSpeedBL = 0);
