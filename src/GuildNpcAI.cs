/*
 * Moves an object forward along a scripted route of straight and turning segments measured in
 * frames. After nStartTime frames of waiting, each Update moves it forward and increments nStep.
 * The step thresholds choose left, straight or right through ChangePosition, which sets two turn
 * flags that are applied at the end of the same frame. Once nStep reaches nStepMax the object
 * snaps back to the position and rotation saved in Awake and the route repeats.
 */
using UnityEngine;

public class GuildNpcAI : MonoBehaviour 
{
	public int nFirstState;
	private int nStep;
	public float fSpeed = 0.002f;
	private bool bStepLeft;
	private bool bStepRight;
	float fLeftSpeed = -0.5f;
	float fRightSpeed = 0.5f;

	public int nStepOneDistance;
	public int nStepTwoDistance;
	public int nStepThreeDistance;
	public int nStepFourDistance;
	public int nStepFiveDistance;
	public int nStepSixDistance;
	public int nStepSevenDistance;
	public int nStepEightDistance;
	public int nStepNineDistance;
	public int nStepTenDistance;
	public int nStepElevenDistance;
	public int nStepMax;
	private int nReadyTime;
	public int nStartTime;
	public bool bFlagStart;

	private Vector3 vInitPos;
	private Quaternion vInitRot;

	void Awake()
	{
		nStep = 0;
		bStepLeft = false;
		bStepRight = false;
		vInitPos = gameObject.transform.localPosition;
		vInitRot = gameObject.transform.localRotation;
	}

	// Update is called once per frame
	void Update()
	{
		if (bFlagStart == false)
		{
			// nReadyTime counts frames, not seconds. Setting bFlagStart in the Inspector skips the
			// delay entirely.
			nReadyTime++;
			if (nReadyTime > nStartTime)
				bFlagStart = true;	
		}

		if (bFlagStart == true)
		{
			transform.Translate(Vector3.forward*fSpeed);
			
			nStep++;

			// The thresholds must increase for each range to be reached. With One=10 and Two=50
			// the object turns left on steps 10–49. Before nStepOneDistance, and from
			// nStepElevenDistance up to nStepMax, no branch runs and the last turn flags stay in
			// effect.
			if (nStep >= nStepOneDistance && nStep < nStepTwoDistance)	
				ChangePosition(1);
			else if (nStep >= nStepTwoDistance && nStep < nStepThreeDistance)	
				ChangePosition(0);
			else if (nStep >= nStepThreeDistance && nStep < nStepFourDistance)	
				ChangePosition(2);
			else if (nStep >= nStepFourDistance && nStep < nStepFiveDistance)	
				ChangePosition(0);
			else if (nStep >= nStepFiveDistance && nStep < nStepSixDistance)	
				ChangePosition(2);
			else if (nStep >= nStepSixDistance && nStep < nStepSevenDistance)	
				ChangePosition(0);
			else if (nStep >= nStepSevenDistance && nStep < nStepEightDistance)	
				ChangePosition(2);
			else if (nStep >= nStepEightDistance && nStep < nStepNineDistance)	
				ChangePosition(0);
			else if (nStep >= nStepNineDistance && nStep < nStepTenDistance)	
				ChangePosition(1);
			else if (nStep >= nStepTenDistance && nStep < nStepElevenDistance)	
				ChangePosition(0);
			else if (nStep >= nStepMax)	
			{
				gameObject.transform.localPosition = vInitPos;
				gameObject.transform.localRotation = vInitRot;
				nStep = 0;
			}
								
			// A set flag turns the object 0.5 degrees around Y on every frame.
			if (bStepLeft == true)	
				transform.Rotate(new Vector3(0,fLeftSpeed,0));
			
			if (bStepRight == true)	
				transform.Rotate(new Vector3(0, fRightSpeed,0));
		}
	}

	/// <summary>
	/// 0 goes straight, 1 turns left and 2 turns right; any other value leaves the flags unchanged.
	/// </summary>
	void ChangePosition(int nType)
	{
		if (nType == 0)
		{
			bStepLeft = false;
			bStepRight = false;
			return;
		}
		else if (nType == 1)
		{
			bStepLeft = true;
			bStepRight = false;
			return;
		}
		else if (nType == 2)
		{
			bStepLeft = false;
			bStepRight = true;
			return;
		}
			
	}
}
