/*
 * Provides an in-game debug console. Typed commands become calls to this class's public methods
 * through reflection, and error logs are collected on screen with repeat counts. InvokeCommand
 * splits the input, finds the method by name, converts the remaining words to its parameter types
 * and records the command in a history of clickable labels. Two named methods act as toggles
 * instead: they are kept in _DebugInfoCmds and re-run by RefreshDebugInfo each interval, writing
 * through Display into a buffer that becomes the debug label. OnGUI's Show button flips bShowLog,
 * which Update applies to the three panels every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Reflection;

public class CommandHelper : MonoBehaviour
{ 
    public GameObject           CmdPanel;
    public UILabel              DebugInfoLabel;
    public UILabel              InputCmdLabel;
    public GameObject           CmdRecord;
    public UILabel              LogLabel;
    public UITexture            m_kTexLogBg;

    private bool                _IsBeingDragged = false;
    private bool                _HasStartedMove = false;
    static private char         _SEPERATOR = ' ';
    static private char         _VECTOR_SEPERATOR = ',';
    static private int          _MaxCmdRecords = 10;
    private List<string>        _CmdRecordStrList = new List<string>();
    /// <summary>
    /// Holds one label object per history slot, filled in Start from the CmdRecord template; its
    /// length caps how many past commands are shown.
    /// </summary>
    private GameObject[]        _CmdRecordObjectArray = new GameObject[_MaxCmdRecords];

    private Vector3             _MouseStartPos = Vector3.zero;
    private Vector2             _TouchStatPos = Vector2.zero;

    /// <summary>
    /// Maps active debug-info command names to their methods; every entry is invoked with no
    /// arguments on each refresh.
    /// </summary>
    private Dictionary<string, MethodInfo> _DebugInfoCmds = new Dictionary<string, MethodInfo>();
    private string              _DebugInfoStr = string.Empty;
    private float               _UpdateInterval = 1.0f;     //N seconds fresh once

    /// <summary>
    /// Only these method names are treated as toggled debug-info commands; any other public method
    /// runs once with parsed arguments.
    /// </summary>
    static private string[] _SUPPORT_DEBUG_INFO_FUNCTIONS = { "DisplayTime", "ShowAllGO" };

	public GameObject m_kPanelDebug;
	public GameObject m_kPanelCmd;
	public GameObject m_kPanelLog;

    bool bShowLog = true;
    void Awake()
    {
    }

    void OnGUI()
    {
        // Show is drawn whatever bShowLog is, so the console can always be switched back on; the
        // rectangles are fixed screen pixels.
        if (GUI.Button(new Rect(540, 2, 50, 30), "Show"))
        {
            ShowLog(null);
        }

        if (!bShowLog)
        {
            return;
        }

        if (GUI.Button(new Rect(480, 2, 50, 30), "Clear"))
        {
            OnClear(null);
        }

        if (GUI.Button(new Rect(420, 2, 50, 30), "Go"))
        {
            OnGoBtnClicked(null);
        }
    }

    // Use this for initialization
    void Start()
    {
        if (CmdPanel != null)
        {
            CmdPanel.SetActive(false);
        }

        //Init cmd records
        for (int i = 0; i != _CmdRecordObjectArray.Length; ++i)
        {
            // Each slot is a copy of CmdRecord parented under CmdPanel and stacked 30 units higher
            // per index, so slot 0 sits at the template's own position.
            _CmdRecordObjectArray[i] = NGUITools.AddChild(CmdPanel, CmdRecord);
            UIEventListener.Get(_CmdRecordObjectArray[i]).onClick += OnRecordSelected;
            _CmdRecordObjectArray[i].transform.localPosition = new Vector3(CmdRecord.transform.localPosition.x, CmdRecord.transform.localPosition.y + i * 30, CmdRecord.transform.localPosition.z);
        }

        StartCoroutine(RefreshDebugInfo());
    }

    // Update is called once per frame
    void Update()
    {
        // A press records the start point. On release, a move longer than 500 pixels opens
        // CmdPanel if it ended right of the start and closes it if it ended to the left. Shorter
        // moves leave the drag flag set until the next press resets the start.
        if (Input.GetMouseButtonDown(0))
        {
            //Start draging..
            _MouseStartPos = Input.mousePosition;
            _IsBeingDragged = true;
        }
        if (Input.GetMouseButtonUp(0) && _IsBeingDragged)
        {
            //What a drag..
            Vector3 distance = Input.mousePosition - _MouseStartPos;
            if (distance.magnitude > 500f)
            {
                CmdPanel.SetActive(Input.mousePosition.x > _MouseStartPos.x);
                _IsBeingDragged = false;
            }
        }
        m_kPanelDebug.gameObject.SetActive(bShowLog);
        m_kPanelCmd.gameObject.SetActive(bShowLog);
        m_kPanelLog.gameObject.SetActive(bShowLog);

        // The log background is stretched to the label's rendered height plus 10 units of padding;
        // for example, relativeSize.y 3 at scale 20 gives 70.
        float fHeight = LogLabel.relativeSize.y * LogLabel.transform.localScale.y + 10f;
        m_kTexLogBg.transform.localScale = new Vector3(m_kTexLogBg.transform.localScale.x, fHeight, m_kTexLogBg.transform.localScale.z);
    }

    IEnumerator RefreshDebugInfo()
    {
        while (true)
        {
            // This loop runs for the component's life, and each cycle rebuilds the buffer from
            // scratch, so every debug-info method adds exactly one fresh entry per cycle.
            yield return new WaitForSeconds(_UpdateInterval);

            ClearDebugInfoWnd();

            //Rebuild debug info content..
            foreach (var pair in _DebugInfoCmds)
            {
                pair.Value.Invoke(this, null);      //Invoke debug info cmd's method..
            }

            //Fresh debug info wnd..
            DebugInfoLabel.text = _DebugInfoStr;
        }
    }

    void RefreshCmdRecords(string newCmd)
    {
        // Only the newest _MaxCmdRecords commands are kept; the eleventh command drops the oldest,
        // at index 0.
        _CmdRecordStrList.Add(newCmd);
        if (_CmdRecordStrList.Count > _MaxCmdRecords)
        {
            _CmdRecordStrList.RemoveAt(0);
        }

        int counter = 0;
        foreach (var recordObj in _CmdRecordObjectArray)
        {
            // Slot i shows record i, so the oldest command sits lowest and unused slots are
            // hidden.
            if (counter < _CmdRecordStrList.Count)
            {
                recordObj.SetActive(true);
                UILabel label = recordObj.GetComponentInChildren<UILabel>();
                label.text = _CmdRecordStrList[counter];
            }
            else
            {
                recordObj.SetActive(false);
            }
            ++counter;
        }
    }

    void OnRecordSelected(GameObject go)
    {
        // Clicking a history entry copies its text back into the input, so it can be re-run with
        // Go.
        InputCmdLabel.text = go.GetComponentInChildren<UILabel>().text;
    }

    void OnGoBtnClicked(GameObject go)
    {
        if (InputCmdLabel != null)
        {
            InvokeCommand();
        }
    }

    private void OnClear(GameObject kGo)
    {
        LogLabel.text = string.Empty;
    }

    void InvokeCommand()
    {
        // Runs of whitespace collapse to one space, so the split yields one word per token; for
        // example, "speed   2" becomes method speed with argument 2.
        string cmd = Regex.Replace(InputCmdLabel.text, @"\s+", " ");
        string[] args = cmd.Split(_SEPERATOR);
        if (args.Length < 1)
        {
            return;
        }

        System.Type thisType = System.Type.GetType("CommandHelper");        //Get type of this class
        // The lookup is by the exact name of a public method on this class, so command words are
        // case-sensitive.
        MethodInfo funcToExecute = thisType.GetMethod(args[0]);
        if (funcToExecute != null)
        {
            //Gather and transform parameters
            object[] parameterVals = null;
            bool parameterTransSuccessful = true;
            // Debug-info names skip argument parsing. Entering the same name again removes it, and
            // in both cases the method is also invoked once below with no arguments.
            if (IsSupportedDebugInfoFunc(ref args[0]))
            {
                //This is the cmd for debug info
                if (_DebugInfoCmds.ContainsKey(args[0]))
                {
                    _DebugInfoCmds.Remove(args[0]);         //Remove..
                }
                else
                {
                    _DebugInfoCmds.Add(args[0], funcToExecute);     //Add..   
                }
            }
            else
            {
                ParameterInfo[] parameters = funcToExecute.GetParameters();
                // Missing arguments abort without recording the command; extra words beyond the
                // parameter count are ignored.
                if (parameters.Length > args.Length - 1)
                {
                    return;
                }
                else
                {
                    parameterVals = new object[parameters.Length];
                    for (int i = 0; i < parameters.Length; ++i)
                    {
                        string val = args[i + 1];
                        System.Type paraType = parameters[i].ParameterType;
                        //Convert val to proper type..
                        if (paraType == typeof(int))
                        {
                            int intVal = 0;
                            // A failed parse clears the success flag, which then stays false for
                            // the rest of the loop; the slot still receives 0.
                            parameterTransSuccessful = parameterTransSuccessful && int.TryParse(val, out intVal);
                            parameterVals[i] = intVal;
                        }
                        else if (paraType == typeof(float))
                        {
                            float fltVal = 0;
                            parameterTransSuccessful = parameterTransSuccessful && float.TryParse(val, out fltVal);
                            parameterVals[i] = fltVal;
                        }
                        else if (paraType == typeof(string))
                        {
                            parameterVals[i] = val;
                        }
                        else if (paraType == typeof(bool))
                        {
                            // Only the text 0 means false; any other word, including the word
                            // false, becomes true.
                            parameterVals[i] = val == "0" ? false : true;
                        }
                        else if (paraType == typeof(Vector3))
                        {
                            // A vector is one token with comma-separated parts, such as 1,2.5,3;
                            // any part count other than three fails the whole command.
                            string[] vecElems = val.Split(_VECTOR_SEPERATOR);
                            if (vecElems.Length != 3)
                            {
                                parameterTransSuccessful = false;
                            }
                            else
                            {
                                Vector3 vecVal = new Vector3();
                                float fltVal = 0.0f;
                                parameterTransSuccessful = parameterTransSuccessful && float.TryParse(vecElems[0], out fltVal);
                                vecVal.x = fltVal;
                                parameterTransSuccessful = parameterTransSuccessful && float.TryParse(vecElems[1], out fltVal);
                                vecVal.y = fltVal;
                                parameterTransSuccessful = parameterTransSuccessful && float.TryParse(vecElems[2], out fltVal);
                                vecVal.z = fltVal;
                                parameterVals[i] = vecVal;
                            }
                        }
                        else
                        {
                            Debug.LogError("[CommandHelper] Cannot handle type-" + paraType.ToString());
                        }
                    }
                }
            }

            // Only a fully parsed command is stored in history, clears the input and runs. For
            // example, NoDebugInfoCmd 3 1.5 hi 0 1,2,3 calls it with 3, 1.5, hi, false and
            // (1,2,3).
            if (parameterTransSuccessful)
            {
                RefreshCmdRecords(InputCmdLabel.text);
                InputCmdLabel.text = string.Empty;
                funcToExecute.Invoke(this, parameterVals);
            }
        }
    }

    private bool IsSupportedDebugInfoFunc(ref string funcName)
    {
        bool bSupportDebugInfoInternal = false;
        foreach (string supportedDebugInfoFunc in _SUPPORT_DEBUG_INFO_FUNCTIONS)
        {
            if (supportedDebugInfoFunc == funcName)
            {
                bSupportDebugInfoInternal = true;
                break;
            }
        }
        return bSupportDebugInfoInternal;
    }

    /// <summary>
    /// Show debug info
    /// </summary>
    void Display(string str)
    {
        // Each call adds one line to the buffer that the next refresh writes to DebugInfoLabel.
        _DebugInfoStr += str;
        _DebugInfoStr += '\n';
    }

    public void ShowLogOnScreen(string log, string stackTrace, LogType type)
    {
        // Only errors and exceptions are shown. The first occurrence appends the text with count
        // (1) and reports it through SYSInfoSystem. A repeat rewrites the existing suffix in
        // place, so a third identical error turns (2) into (3) instead of adding a line.
        if (type == LogType.Error || type == LogType.Exception)
        {
            int logCount;
            if (!_logsDictionary.TryGetValue(log, out logCount))
            {
                logCount = 1;
                _logsDictionary.Add(log, logCount);
                LogLabel.text = LogLabel.text + string.Format("\n{0} ({1})", log, logCount);
                SYSInfoSystem.Instance().AddClientLog(EClientLogType.ECLT_ErrorLog, log);
            }
            else
            {
                logCount++;
                _logsDictionary[log] = logCount;
                LogLabel.text = LogLabel.text.Replace(string.Format("\n{0} ({1})", log, logCount - 1), string.Format("\n{0} ({1})", log, logCount));
            }
        }
    }

    public bool ShouldIgnoreOtherDebugInput()
    {
        // Returns true only while CmdPanel is open and its input field is selected; when the panel
        // is closed, the final line returns its false state.
        if (CmdPanel.activeSelf)
        {
            UIInput curInput = CmdPanel.GetComponentInChildren<UIInput>();
            if (curInput == null)
            {
                return false;
            }
            else
            {
                return curInput.selected;
            }
        }
        return CmdPanel.activeSelf;
    }

    private void ClearDebugInfoWnd()
    {
        if (DebugInfoLabel != null)
            DebugInfoLabel.text = string.Empty;
        _DebugInfoStr = string.Empty;
    }

    //IMMEDIATE COMMANDS..

    //Execute cmd that have no debug meaning..
    public void Clear()
    {
        ClearDebugInfoWnd();
        // Also empties the debug-info set, so the refresh loop adds nothing until a toggle command
        // is entered again.
        _DebugInfoCmds.Clear();
    }

    public void ClearLog()
    {
        if (LogLabel != null)
             LogLabel.text = string.Empty;
    }

    public void NoDebugInfoCmd(int i, float f, string s, bool b, Vector3 vec3)
    {
        // Takes one parameter of each supported type, so a single command exercises every
        // conversion in InvokeCommand.
        Debug.Log("[CommandHelper] NoDebugInfoCmd run successfully, the inputted parameters are: " + i + "," + f + "," + s + "," + b + "," + vec3.ToString());
    }

    public void DisplayTime()
    {
        string outputStr = string.Format("Current Time - {0}", Time.time);
        Display(outputStr);
    }

    public void ShowAllGO()
    {
        string outputStr = "All alive game objects loaded by AssetLoader:\n";
        // Lists only names from the AssetLoader list that GameObject.Find still resolves to an
        // active object.
        foreach (var pair in AssetLoader.Instance().LoadedGameObjList)
        {
            if (GameObject.Find(pair) != null)
            {
                outputStr += string.Format("      -{0}\n", pair);
            }
        }
        Display(outputStr);
    }

    public void speed(float rate)
    {

        // Sets Unity's global time scale directly: 0 pauses time-based updates and 2 runs them at
        // double speed.
        Time.timeScale = rate;

    }

    public void printlog()
    {
    }

    /// <summary>
    /// Dictionary used to filter all error messages; identical errors are counted instead of repeated.
    /// </summary>
    private Dictionary<string, int> _logsDictionary = new Dictionary<string, int>();


    /// <summary>
    /// 显示关闭log
    /// </summary>
    private void ShowLog(GameObject kGo)
    {
        // Called from the Show button; Update applies the new value to the panels on the next
        // frame.
        bShowLog = !bShowLog;
    }
}
