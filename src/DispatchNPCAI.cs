/*
 * Drives one wandering NPC figure inside a bounded 2D area. SetData looks up a card record, picks
 * one of five prefabs from its gender and style, spawns it at a random spot and starts the state
 * coroutines. Every six seconds RandomState picks a new state and facing and sometimes shows a
 * dialog. Each frame Update clamps the position to the borders and plays the clip for the current
 * state, moving the object only once the run clip is already playing. SetFrozen and SetFree toggle
 * a flag that RandomState, RandomTowards and Move all read, and OnClick either opens the event UI
 * or shows a dialog and restarts the state cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DispatchNPCAI : MonoBehaviour 
{	
	private enum NPCPos
	{
		NPC_Up		= 0,
		NPC_Down	= 1,
		NPC_Left	= 2,
		NPC_Right	= 3,
	}

	private enum NPCState
	{
		NPC_Down	= 0,
		NPC_Idle	= 1,
		NPC_Run		= 2,
		NPC_GetEvent = 3,
	}
	
	private enum NPCCardType
	{
		NPC_MJ		= 0,	///名将
		NPC_JJ		= 1,	///精将
		NPC_ZJ		= 2,	///正将
		NPC_CS		= 3,	///草莽
		NPC_NJ		= 4,	///女将
	}

    /// <summary>
    /// Sizes m_kCardType; the five NPCCardType values are the indices into that array.
    /// </summary>
    private const int NpcTypeNum = 5;//NPCType

	public GameObject			m_kNpc;
	public GameObject			m_kDialog;
	public GameObject			m_kEventFlag;
	public UILabel				m_kLabContent;
	public GameObject			m_kSleep;
	public UILabel				m_kLabName;
	private NPCPos				m_ePos		= NPCPos.NPC_Left;
	private NPCState			m_eState	= NPCState.NPC_Idle;

	public GameObject[]			m_kCardType	= new GameObject[NpcTypeNum];
	/// <summary>
	/// These four bounds serve both as the range for the random spawn point in SetData and as the
	/// per-frame clamp in Update.
	/// </summary>
	private float fBorderLeft				= -450f;
	private float fBorderRight				= 450f;
	private float fBorderButtom				= -260f;
	private float fBorderUp					= 180f;
	/// <summary>
	/// Added to the local position once per frame while running, so the walking speed depends on
	/// frame rate.
	/// </summary>
	private float vSpeed					= 0.2f;
	
	private Quaternion qTowardsLeft;
	private Quaternion qTowardsRight;
	private Quaternion qTowardCenter;
	
	private int m_nGuid			= 0;
	private int m_nEventId		= 0;
	/// <summary>
	/// Set by SetFrozen: it sends RandomState to its event branch, turns RandomTowards to the
	/// center facing and stops Move.
	/// </summary>
	private bool bFreezeFlag	= false;
		
	private Animation			m_kNPCClips;
	
	void Awake()
	{
		// Fixed rotations for the spawned model: the first for up and left headings, the second
		// for down and right, the third only when frozen.
		qTowardsLeft = new Quaternion(0f, 0.9f, 0f, -0.3f);
		qTowardsRight = new Quaternion( 0f, 0.9f, 0f, 0.3f);
		qTowardCenter = new Quaternion( 0f, 0.9f, 0f, 0f);
	}
	
	
	/// <summary>
	/// 设置Ai角色模型
	/// </summary>
	/// <param name="nCSVID">角色CSV的ID</param>
	/// <param name="nEventId">该NPC是否有事件，如果没有则传0</param>
	public void SetData( int nGuId, int nCSVID, int nEventId )
	{
		m_nGuid				= nGuId;
		m_nEventId			= nEventId;
		
		//取得卡牌数据
		CSVCard.Item kItem = CSVCard.Instance().GetItem(nCSVID);
		// An unknown card ID leaves the NPC without a model; m_kNPCClips stays null, so Update
		// returns early every frame.
		if(kItem == null)
		{
			return;
		}
		
		m_kLabName.text		= kItem.strName;
		
		// Gender 2 forces tag 100, which selects the fifth prefab whatever the style; any other
		// gender uses the style value as the tag.
		int nTypeTag			= 0;
		if( kItem.nGender == 2 )
		{
			nTypeTag			= 100;
		}
		else
		{
			nTypeTag			= kItem.nStyle;
		}

		GameObject kCardTypeObj	= null;
		// Styles 1–4 and 5–8 share the same four prefabs, so style 6 picks NPC_JJ just like style
		// 2. Any other tag leaves kCardTypeObj null and no model is spawned.
		switch( nTypeTag )
		{
			//名将
		case 1:
			kCardTypeObj		= m_kCardType[(int)NPCCardType.NPC_MJ];
			break;
		case 2:
			kCardTypeObj		= m_kCardType[(int)NPCCardType.NPC_JJ];
			break;
		case 3:
			kCardTypeObj		= m_kCardType[(int)NPCCardType.NPC_ZJ];
			break;
		case 4:
			kCardTypeObj		= m_kCardType[(int)NPCCardType.NPC_CS];
			break;
		case 5:
			kCardTypeObj		= m_kCardType[(int)NPCCardType.NPC_MJ];
			break;
		case 6:
			kCardTypeObj		= m_kCardType[(int)NPCCardType.NPC_JJ];
			break;
		case 7:
			kCardTypeObj		= m_kCardType[(int)NPCCardType.NPC_ZJ];
			break;
		case 8:
			kCardTypeObj		= m_kCardType[(int)NPCCardType.NPC_CS];
			break;
		case 100:
			kCardTypeObj		= m_kCardType[(int)NPCCardType.NPC_NJ];
			break;
		}
		
		
		if(nEventId != 0)
		{
			m_kEventFlag.SetActive(false);
		}
		else
		{
			m_kEventFlag.SetActive(false);
		}
		
		//Create NPC
		if(kCardTypeObj != null && m_kNpc == null)
		{
			m_kNpc				= NGUITools.AddChild(gameObject, kCardTypeObj);
			
			// The spawn point is uniform inside the same rectangle Update clamps to, and Z is
			// fixed at -50.
			float fRandomFlag	= Random.Range(fBorderLeft, fBorderRight);
            float fPosY			= Random.Range(fBorderButtom, fBorderUp);
			float fPosZ			= -50f;
			
			m_kNpc.gameObject.transform.localRotation = qTowardsRight;
			m_kNpc.gameObject.transform.localScale = new Vector3(70f, 70f, 70f);
			gameObject.SetActive(true);
        	// Caching the Animation here enables Update, which returns early while this is null.
        	m_kNPCClips = m_kNpc.GetComponent<Animation>();
			
			gameObject.transform.localPosition = new Vector3(fRandomFlag, fPosY, fPosZ);
			m_kNpc.SetActive(true);
      
			// The same tag goes to NPCDialog, so its line pool matches the chosen prefab.
			m_kDialog.GetComponent<NPCDialog>().SetDialogDate(nTypeTag);
			
			// Started by name so it can also be stopped by name. The random 0–5 s delay keeps NPCs
			// spawned together from changing state at the same moment.
			StartCoroutine( "StartRandomState");
		}
	}
	
	private IEnumerator StartRandomState()
	{
		float fWaitTime			= Random.Range(0f, 5f);
		yield return new WaitForSeconds( fWaitTime );
		
		StartCoroutine( "RandomState" );
	}
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		//模型未加载进来
		if(m_kNPCClips == null)	
		{
			return;
		}

		// Each axis is clamped on its own. Move runs after this in the same frame, so the object
		// can sit up to vSpeed past a border until the next frame pulls it back.
		if(gameObject.transform.localPosition.x > fBorderRight)
		{
			gameObject.transform.localPosition = new Vector3( fBorderRight, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
		}
		if(gameObject.transform.localPosition.x < fBorderLeft)
		{
			gameObject.transform.localPosition = new Vector3( fBorderLeft, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
		}
		if(gameObject.transform.localPosition.y > fBorderUp)
		{
			gameObject.transform.localPosition = new Vector3( gameObject.transform.localPosition.x, fBorderUp, gameObject.transform.localPosition.z);
		}
		if(gameObject.transform.localPosition.y < fBorderButtom)
		{
			gameObject.transform.localPosition = new Vector3( gameObject.transform.localPosition.x, fBorderButtom, gameObject.transform.localPosition.z);
		}
		
		// Runs every frame; PlayAnim only restarts a clip that is not already playing.
		switch( m_eState )
		{
		case NPCState.NPC_Down:
			PlayAnim( "down" );
			break;
		
		case NPCState.NPC_Idle:
			PlayAnim( "idle" );
			break;
		
		case NPCState.NPC_Run:
			PlayAnim( "run" );
			break;
		
		case NPCState.NPC_GetEvent:
			PlayAnim( "idle02" );
			break;
		}

    }
	
	private IEnumerator RandomState()
	{
		// The integer Range excludes its maximum, so nRandom is 0–9. Values 0–1 (20%) lie down,
		// 2–5 (40%) idle and 6–9 (40%) run.
		int nRandom		= Random.Range(0, 10);
		
		if( bFreezeFlag == true )
		{
			// 11 falls past every range into the else branch. While frozen, each cycle therefore
			// toggles between the event pose and idle.
			nRandom		= 11;
		}
		
		if( nRandom < 2 )
		{
			//趴着
			m_eState	= NPCState.NPC_Down;
			m_kSleep.SetActive(true);
		}
		else if( nRandom >= 2 && nRandom < 6)
		{
			m_eState	= NPCState.NPC_Idle;
			m_kSleep.SetActive(false);
		}
		else if( nRandom >= 6 && nRandom <= 10)
		{
			m_eState	= NPCState.NPC_Run;
			m_kSleep.SetActive(false);
		}
		else 
		{
			if( m_eState == NPCState.NPC_GetEvent)
			{
				m_eState	= NPCState.NPC_Idle;
			}
			else
			{
				m_eState	= NPCState.NPC_GetEvent;
			}
			m_kSleep.SetActive(false);
		}
			
		RandomTowards();
	
		//显示对话次数		
		int nRandomDialog	= Random.Range(0, 25);
		if( nRandomDialog < 2)
		{
			m_kDialog.GetComponent<NPCDialog>().ShowDialog();
		}
		
		// After six seconds it launches itself again by name instead of looping; OnClick relies on
		// that name to stop and restart it.
		yield return new WaitForSeconds(6f);
		
		StartCoroutine( "RandomState" );
	}
	
	
	private void PlayAnim(string strName)
	{
		// Movement happens only on frames where the run clip is already playing, so the frame that
		// starts running plays the clip but does not move.
		if( !m_kNPCClips.animation.IsPlaying(strName) )
    	{
			m_kNPCClips.animation.Play(strName);
		}
		else if( strName == "run" )
		{
			Move();
		}

	}
	
	private void RandomTowards()
	{
		
		// Gives 0–3. Values 0 and 2 use the left rotation and 1 and 3 the right one, while m_ePos
		// tells Move whether to go up, down, left or right.
		int nPos				= Random.Range(0, 4);	///随机方向4个

		if( bFreezeFlag == true )
		{
			// 4 lands in default: the model faces center and m_ePos keeps its previous value.
			nPos				= 4;
		}

		
		switch( nPos )
		{
		case 0:
			m_ePos				= NPCPos.NPC_Up;
			m_kNpc.gameObject.transform.localRotation = qTowardsLeft;
			break;
		case 1:
			m_ePos				= NPCPos.NPC_Down;
			m_kNpc.gameObject.transform.localRotation = qTowardsRight;
			break;
		case 2:
			m_ePos				= NPCPos.NPC_Left;
			m_kNpc.gameObject.transform.localRotation = qTowardsLeft;
			break;
		case 3:
			m_ePos				= NPCPos.NPC_Right;
			m_kNpc.gameObject.transform.localRotation = qTowardsRight;
			break;
		default:
			m_kNpc.gameObject.transform.localRotation = qTowardCenter;
			break;
		}
		
		
	}
	
	private void Move()
	{
		// A frozen NPC stays where SetFrozen placed it, even while the run clip plays.
		if( bFreezeFlag == true )
		{
			return;
		}
		
		switch( m_ePos )
		{
		case NPCPos.NPC_Up:
			gameObject.transform.localPosition += new Vector3(0f, vSpeed, 0f);
			break;
		case NPCPos.NPC_Down:
			gameObject.transform.localPosition += new Vector3(0f, -vSpeed, 0f);
			break;
		case NPCPos.NPC_Left:
			m_ePos				= NPCPos.NPC_Left;
			gameObject.transform.localPosition += new Vector3(-vSpeed, 0f, 0f);
			break;
		case NPCPos.NPC_Right:
			m_ePos				= NPCPos.NPC_Right;
			gameObject.transform.localPosition += new Vector3(vSpeed, 0f, 0f);
			break;
		}
	}
	
	/// <summary>
	///  OnClick
	/// </summary>
	void OnClick()
	{
		//NPC有战斗事件
		if( m_eState == NPCState.NPC_GetEvent)
		{
			//从外到内
			GameObject uiEvent = Singleton<UIManager>.Instance().ShowUI( FULLSCREENUI.UI_Event, -1, -1 );
			// Shifts the opened UI by -1 on Z from where ShowUI placed it.
			uiEvent.transform.localPosition += new Vector3(0, 0, -1);
			// Without a UIEvent component the click stops here, and no event or guid is handed
			// over.
			UIEvent scriptUI = uiEvent.GetComponent<UIEvent>();
			
			if( scriptUI == null)
			{
				return;
			}
			
			scriptUI.SetAdventureInfo( m_nEventId );
			scriptUI.SetDispatchGuid( m_nGuid );
		}
		//还是说话
		else
		{
			// Sends HideAllDialog to this object and its parents before showing this NPC's dialog.
			// Restarting RandomState picks a new state at once and resets the six-second timer.
			SendMessageUpwards( "HideAllDialog");
			
			m_kDialog.GetComponent<NPCDialog>().ShowDialog();
		
			StopCoroutine("RandomState");
			StartCoroutine("RandomState");
		}

	}
	
	public void HideMyDialog()
	{
		m_kDialog.GetComponent<NPCDialog>().HideDialog();
	}
	
	/// <summary>
	/// PlayAnim reads m_kNPCClips, so this needs a prior SetData that spawned a model. The NPC is
	/// placed at a fixed offset from vPos: (100, 50) gives (117, 33, -50), and the Update clamp
	/// still applies.
	/// </summary>
	public void SetFrozen(Vector3 vPos)
	{
		bFreezeFlag = true;
		PlayAnim( "idle02" );
		gameObject.transform.localPosition = new Vector3( vPos.x + 17f, vPos.y - 17f, -50f);
	}
	
	/// <summary>
	/// Clears the flag, so the next RandomState cycle picks states normally again.
	/// </summary>
	public void SetFree()
	{
		bFreezeFlag = false;
		PlayAnim( "run" );
	}
}
