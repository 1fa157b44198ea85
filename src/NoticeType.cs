/*
 * Notice kinds numbered 1 to 3, so zero matches no member.
 */
using UnityEngine;

/// <summary>
/// 公告的类型：对应UI中的三种预制件类型
/// </summary>
public enum NoticeType
{
	TextNoticeType = 1,
	ImgNoticeType = 2,
	ImgButtonNoticeType = 3	
}
