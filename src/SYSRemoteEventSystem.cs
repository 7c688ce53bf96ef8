/*
 * Shows server-triggered notices for remote event 41. Init registers OnPopMessageBox, which reads
 * the current GameEvent from PlayerData and ignores other event types. An integer parameter picks
 * a CSVRemoteMessageBox text. Otherwise each string parameter names a ConstString property, and
 * the found values are joined into one notice.
 */
using System;
using System.Reflection;
using sanguoprotocol;
using UnityEngine;

public class SYSRemoteEventSystem : Singleton<SYSRemoteEventSystem>
{
    #region Method
    public void Init()
    {
        MessageDispatcher.Instance().RegeditEventFunc(41, this.OnPopMessageBox);
    }
    private void OnPopMessageBox()
    {
        GameEvent kGameEvent = PlayerData.Instance().GetGameEvent();
        if (41 != kGameEvent.eventtype)
        {
            return;
        }

        // Integer parameters take priority; string parameters are used only when the integer list
        // is null or empty.
        if (null != kGameEvent.intparam && kGameEvent.intparam.Count > 0)
        {
            CSVRemoteMessageBox.Item pItem = CSVRemoteMessageBox.Instance().GetItem(kGameEvent.intparam[0]);
            if (null == pItem)
            {
                Debug.LogError("[SYSRemoteEventSystem] can not find [CSVRemoteMessageBox.Item] id:" + kGameEvent.intparam[0]);
                return;
            }

            SYSInfoSystem.Instance().AddUIMessageNotice(pItem.strConctent);
        }
        else if (null != kGameEvent.strparam && kGameEvent.strparam.Count > 0)
        {
            String strText = String.Empty;
            foreach (String str in kGameEvent.strparam)
            {
                // Names without a matching property are logged and skipped, so the notice holds
                // only the values that were found.
                PropertyInfo Prop = typeof(ConstString).GetProperty(str);
                if (null != Prop)
                {
                    strText += Prop.GetValue(null, null).ToString();
                }
                else
                {
                    Debug.LogError(string.Format("Cannot find {0} in conststring",str));
                }
            }
            SYSInfoSystem.Instance().AddUIMessageNotice(strText);
        }
    }

    #endregion
}
