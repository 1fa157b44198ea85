using UnityEngine;

public class Fade : MonoBehaviour {


	private UISprite m_UISprite;
	
	private float m_Color_A;
	
	private bool isFade ;
	
	// Use this for initialization
	void Start () {
		
		isFade = false;
		m_UISprite = this.GetComponent<UISprite>();
	}
	
	// Update is called once per frame
	void Update () {
		if(isFade){
			OnFadeOut();
			}
	
		}
	
	
	//开始渐隐消失
	private void OnFadeOut(){
		
		// Alpha moves from its current value toward 0 each frame, so the sprite fades out over
		// several frames.
		m_Color_A = Mathf.Lerp (m_UISprite.color.a,0f, Time.deltaTime*20);
		
		m_UISprite.color = new Color (m_UISprite.color.r,m_UISprite.color.g,m_UISprite.color.b,m_Color_A);
		
		}
	
	public void FadeOut(){
		isFade = true;
		}
}
