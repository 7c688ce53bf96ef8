/*
 * Modal confirm/cancel box. Start marks the UI as showing, can swap the two buttons' positions,
 * and hooks their clicks, while Init fills in the message. Either button runs its subscribed
 * callback and then destroys the box. OnDestroy then tells the UIManager and clears the showing
 * flag, so callbacks run before the box is torn down.
 */
using UnityEngine;

public class UIMessageBoxConfirm : MonoBehaviour {
    public UILabel m_message;
    public GameObject m_kChoosePanel;
    public GameObject m_confirmBtn;
    public GameObject m_cancelBtn;
    public UILabel m_kconfirmTxt;
    public delegate void OnConfirm();
    public delegate void OnCancel();
    private OnConfirm m_onConfirm;
    private OnCancel m_onCancel;

    public event OnConfirm m_eventOnConfirm {
        add {
            m_onConfirm += value;
        }
        remove {
            m_onConfirm -= value;
        }
    }

    public event OnCancel m_eventOnCancel {
        add {
            m_onCancel += value;
        }
        remove {
            m_onCancel -= value;
        }
    }

    void Start () {
        SYSInfoSystem.Instance().SetShowUIManage(true);
        if(CSVUtility.IsKakao()){
            // When CSVUtility.IsKakao() is true, the confirm and cancel buttons trade local
            // positions through a temporary.
            Vector3 pos = m_confirmBtn.transform.localPosition;
            m_confirmBtn.transform.localPosition = m_cancelBtn.transform.localPosition;
            m_cancelBtn.transform.localPosition = pos;   
        }
        UIEventListener.Get(m_confirmBtn).onClick += onConfirm;
        UIEventListener.Get(m_cancelBtn).onClick += onCancel;
    }

	public void Init(string strMainMessage, string strBtnMessage, int nType){
		m_message.text = strMainMessage;
		// An empty button text keeps the label's existing caption.
		if(strBtnMessage != string.Empty){
            m_kconfirmTxt.text = strBtnMessage;
		}
	}
	
	void Update () {

	}

    void OnDestroy()
    {
        Singleton<UIManager>.Instance().OnCloseConfirmAskUI();
        SYSInfoSystem.Instance().SetShowUIManage(false);
    }
 
    void onConfirm(GameObject go) {
        if(m_onConfirm != null) {
            m_onConfirm();
        }
        // Unity's Destroy takes effect at the end of the frame, after the callback above has run,
        // and OnDestroy then does the cleanup.
        Destroy(gameObject);
    }

    void onCancel(GameObject go) {
        if(m_onCancel != null) {
            m_onCancel();
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// Closes without invoking either callback.
    /// </summary>
    void OnReturn(){
        Destroy(gameObject);
    }
    public void SetDepth(float posz)
    {
        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, posz);
    }

}
