/*
 * Picks DataBuff or NormalBuff from the BuffType column of the id's Buff table row; other types
 * are logged and return null.
 */
using UnityEngine;

public class BuffFactory
{
    public BuffFactory()
    {
    }
	
	public static BuffBase CreateBuff(int id, float time)
	{
		BuffType type = (BuffType)CsvTable<Buff>.GetRow(id).BuffType;
		switch(type)
		{
			case BuffType.Data:
			return new DataBuff(id, time);
			
			case BuffType.buff:
			return new NormalBuff(id, time);
			
			default:
			Debug.Log("Not Found this buffType:" + (BuffType)id);
			return null;	
		}
	}	
}
