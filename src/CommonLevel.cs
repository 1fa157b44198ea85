using UnityEngine;

public class CommonLevel : MapLevelBase {

	public UILabel lbSeq;
	
	/// <summary>
	/// 显示在节点上的关卡序号
	/// </summary>
	/// <value>The seq.</value>
	public int seq{
		set {
			// The setter only writes the label; no value is stored.
			lbSeq.text = value.ToString();
		}
	}
}
