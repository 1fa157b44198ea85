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
		
		// Alpha is computed from this frame's delta only and does not accumulate, so it settles at
		// a value near 1 instead of reaching 0.
		m_Color_A = Mathf.Lerp (1f,0f, Time.deltaTime*20);
		
		m_UISprite.color = new Color (m_UISprite.color.r,m_UISprite.color.g,m_UISprite.color.b,m_Color_A);
		
		}
	
	public void FadeOut(){
		isFade = true;
		}
}
