/*
 * A payment panel that wires its close button and two pay buttons on Start and listens for the
 * back key. Both pay buttons act only when scVars.payNumb is 0 to 16. SMS pay sends 1 and 3
 * through the same Java call as the other button, and sends the rest through GetJavaFunc. Other
 * scripts close the panel by setting the static isClosePayPanel, which Update checks each frame.
 */
using UnityEngine;

public class PayScript : MonoBehaviour
{
	
    public static bool isClosePayPanel = false;
    private UIButton ColseBtn;
    private UIButton JinLiPayBtn;
    private UIButton SMSPayBtn;


	// Use this for initialization
	void Start () {
		Debug.Log("Start");
		ColseBtn = GameObject.Find("closebtn").GetComponent<UIButton>();
		JinLiPayBtn = GameObject.Find("jinlipay").GetComponent<UIButton>();
		SMSPayBtn = GameObject.Find("smspay").GetComponent<UIButton>();
		
		UIEventListener.Get(ColseBtn.gameObject).onClick = ClosePay;
		UIEventListener.Get(JinLiPayBtn.gameObject).onClick = JinLiPay;
		UIEventListener.Get(SMSPayBtn.gameObject).onClick = SMSPay;
		InputCtrl.backPressedEvent += ActionBack;	

	}
	
	// Update is called once per frame
	void Update () {
	    if(isClosePayPanel){
	    	if(this.gameObject!=null){
	    		ClosePay(this.gameObject);
	    		
	    	}
	    	isClosePayPanel = false;
	    	
	    }
	}
	
	void ClosePay(GameObject obj){
		Destroy(this.gameObject);
		Debug.Log("ClosePay");
	}
	
	//金立支付
	void JinLiPay(GameObject obj){
		if(scVars.payNumb >-1 && scVars.payNumb <17){
			Debug.Log("JinLiPay"+ scVars.payNumb);
			AndroidManager.GetInstance().GetJavaFunc_4399(scVars.payNumb);
		}
		
	}
	
	
	//短信网关支付
	void SMSPay(GameObject obj){
		if(scVars.payNumb >-1 && scVars.payNumb <17){
			Debug.Log("SMSPay"+ scVars.payNumb);
			if(scVars.payNumb == 1||scVars.payNumb == 3){
				AndroidManager.GetInstance().GetJavaFunc_4399(scVars.payNumb);
			}else{
				AndroidManager.GetInstance().GetJavaFunc(scVars.payNumb);
			}
			
		}
		
	}
	
	public void ActionBack()
    {
        Destroy(this.gameObject);
    	Debug.Log("ActionBack");
    }
    
    void OnDestroy()
    {
    	// -10 lies outside 0 to 16, so the pay buttons of a later panel do nothing until payNumb
    	// is set again.
    	scVars.payNumb = -10;
        InputCtrl.backPressedEvent -= ActionBack;
        Debug.Log("pay+++++++OnDestroy"+ scVars.payNumb);
    }
}
