/*
 * A shared static table from each TaskType to a list of integers.
 */
using System.Collections.Generic;

public class TaskDefine
{
	public static Dictionary<TaskType, List<int>> TaskConditionMap;
}
