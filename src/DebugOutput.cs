/*
 * Holds text for two immediate-mode debug overlays. One is a full log panel headed by device
 * identifiers read from ConfigSystem at construction; the other is a one-message mini panel. Log
 * prepends each message so the newest is on top, and MiniLog replaces the mini text. Update draws
 * whichever panels are enabled with GUI.TextArea, which Unity only allows during an OnGUI pass.
 */
using UnityEngine;

public class DebugOutput : Singleton<DebugOutput> {
    public bool m_bShow { get; set; }
    public bool m_bShowMini { get; set; }

    private string m_strTopInfo;
    private string m_kLines;
    private string m_kMiniLines = string.Empty;

    private Rect m_rcText = new Rect(100, 100, 600, 400);
    /// <summary>
    /// These are fixed screen-pixel rectangles; the mini panel is drawn only in the editor.
    /// </summary>
    private Rect m_rcMiniText = new Rect(1300, 50, 200, 120);

    public DebugOutput() {
        m_bShow = false;

        m_strTopInfo += "debug console:\n";
        m_strTopInfo += "====device info=============\n";
        m_strTopInfo += "UID: " + Singleton<ConfigSystem>.Instance().GetInt(ConfigSystem.ConfigType.Accout_UID) + "\n";
        m_strTopInfo += "AID: " + Singleton<ConfigSystem>.Instance().GetInt(ConfigSystem.ConfigType.Account_AID) + "\n";
        m_strTopInfo += "MacID: " + Singleton<ConfigSystem>.Instance().GetString(ConfigSystem.ConfigType.Account_MacID) + "\n";
        m_strTopInfo += "==========================================\n";
    }

    private bool OnCmd() {
        string args = "";
        if (args == "debug") {
            this.m_bShow = !m_bShow;
        }
        else if (args == "debugmini"){
            this.m_bShowMini = !m_bShowMini;
        }
        return true;
    }

    public void Log(string str) {
        // Newest first: after Log(a) then Log(b), the text reads b, then a.
        m_kLines = str + "\n" + m_kLines;
    }

    public void MiniLog(string str) {
        m_kMiniLines = str;
    }

    public void Update() {
        updateLog();
        updateMiniLog();
    }

    private void updateLog() {
        if (!m_bShow) {
            return;
        }
        GUI.TextArea(m_rcText, m_strTopInfo + m_kLines);
    }

    private void updateMiniLog() {
        if (!Application.isEditor) {
            return;
        }
        if (this.m_bShowMini)
            GUI.TextArea(m_rcMiniText, m_kMiniLines);
    }
}
