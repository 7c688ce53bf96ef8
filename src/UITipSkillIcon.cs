/*
 * Shows a resource's icon, name and description in a small tip, and closes the tip through the
 * owning UITip when it is clicked.
 */
using UnityEngine;

public class UITipSkillIcon : MonoBehaviour
{
		public UITip 				m_kTip;
		private UIResIcon         	resIcon;
		public UILabel		 		m_kName;
		public UILabel		 		m_kDetail;

		public void SetItem(int iResClass, int iResType)
		{
			this.gameObject.SetActive(true);
			
			// The shared icon is fetched from SYSInfoSystem once, then moved under this object at
			// a fixed local position on every call.
			if(resIcon == null)
			{
				resIcon = SYSInfoSystem.Instance().GetResIcon();
			}
			
			UIManager.AddChild(this.gameObject, resIcon.gameObject);
			resIcon.transform.localPosition = new Vector3(-100, 40, -1);
			resIcon.gameObject.SetActive(true);
			resIcon.SetRes(iResClass, iResType, 0, 0);
			
			m_kName.text = SYSInfoSystem.Instance().GetResourceName((ERewardType)iResClass, iResType);
			m_kDetail.text = SYSInfoSystem.Instance().GetRresourceDesc(iResClass);
		}
		private void OnClick()
		{
			m_kTip.CloseTip(null);
		}
}
