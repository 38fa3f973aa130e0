/*
 * Drives a decal demo. At start it collects the children of five parent transforms into lists,
 * switches any BlendModeEffect on them to Color mode and hides every child. It then starts one
 * coroutine per list that shows the children one at a time in an endless cycle, at a random pace
 * of 0.7 to 1.3 seconds. All collected blend effects share blendComponentsAll, which BlendNext and
 * BlendPrev step through the enum together, echoing the mode name to a text field and to
 * WndGamePlay. When the root object carries an RCC_CarControllerV3, a further coroutine calls
 * BlendNext every five seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace GamePlay
{
public class DemoDecalesShowSteps : MonoBehaviour 
{
	public UnityEngine.UI.Text CurrentShaderVal;

	public Transform ParentLefts;
	public Transform ParentRights;
	public Transform ParentForwards;
	public Transform ParentUp;
	public Transform ParentBacks;

	[Header("All List it just debug show")]
	public List<GameObject> Lefts;
	public List<GameObject> Rights;
	public List<GameObject> Forwards;
	public List<GameObject> Ups;
	public List<GameObject> Backs;
	public List<BlendModes.BlendModeEffect> blendComponentsAll;

	private int indexCurrent;

	/// <summary>
	/// Appends to forList without clearing it, and sets the UI label to "color" once for each child
	/// that carries an effect.
	/// </summary>
	private void ScanChilds (Transform oneParent, List<GameObject> forList)
	{
		foreach (Transform child in oneParent.transform)
		{
			forList.Add (child.gameObject);

			var blendComponent = child.transform.GetComponent<BlendModes.BlendModeEffect> ();
			if (blendComponent)
			{
				blendComponent.BlendMode = BlendModes.BlendMode.Color;
				SetToUICurrentShader ("color");

				blendComponentsAll.Add (blendComponent);
			}			
		}
	}

	private void DisableGameObjectsInList(List<GameObject> ls)
	{
		foreach (GameObject obj in ls)
		{
			if (obj)
			{
				obj.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Each pass over the list activates only the element whose position equals current, waits
	/// delay seconds there and deactivates all others. With three items the passes show item 0,
	/// then 1, then 2; after the third pass current reaches 3, item 2 is switched off and current
	/// wraps to 0.
	/// </summary>
	private IEnumerator ShowLoop (List<GameObject> ls, float delay)
	{		
		int counter = 0;
		int current = 0;

		while (true)
		{			
			foreach (GameObject obj in ls)
			{				
				if (current == counter)
				{
					if (obj)
					{
						obj.SetActive (true);
					}
					yield return new WaitForSeconds(delay);
				}
				else
				{
					if(obj)
						obj.SetActive(false);	
				}
				counter++;
			}

			// An empty list has nothing to show, so wait a frame before checking again.
			if (ls.Count == 0)
			{
				yield return null;
				continue;
			}

			current++;

			// Reached only with a non-empty list, so current-1 is a valid index here.
			if (current == ls.Count)
			{
				ls[current-1].SetActive(false);
				current = 0;
			}

			// counter restarts so positions are counted from 0 again on the next pass.
			counter = 0;
		}
	}

	/// <summary>
	/// Moves each effect forward one mode and wraps at the end: with N enum names, index N-1
	/// becomes 0. The new mode name goes to SetToUICurrentShader.
	/// </summary>
	public void BlendNext ()
	{
		foreach (BlendModes.BlendModeEffect  oneBlendEfect in blendComponentsAll)
		{

			string result = "--";

			bool isFirstSetted = false;
			int current = (int)oneBlendEfect.BlendMode;
			current++;

			if (current >= System.Enum.GetNames (typeof (BlendModes.BlendMode)).Length)
				current = 0;
			
			oneBlendEfect.BlendMode = (BlendModes.BlendMode)current;

			if (!isFirstSetted)
			{
				SetToUICurrentShader (oneBlendEfect.BlendMode.ToString());			
			}
			isFirstSetted = true;
		}
	}

	/// <summary>
	/// Moves every effect back one mode, wrapping below 0 to the last enum position, N-1 for N
	/// names; only the first effect's new mode name is sent to the UI.
	/// </summary>
	public void BlendPrev ()
	{
		string result = "--";

		bool isFirstSetted = false;

		foreach (BlendModes.BlendModeEffect  oneBlendEfect in blendComponentsAll)
		{
			int current = (int)oneBlendEfect.BlendMode;
			current--;

			if (current < 0)
				current = System.Enum.GetNames(typeof(BlendModes.BlendMode)).Length - 1;

			oneBlendEfect.BlendMode = (BlendModes.BlendMode)current;

			if (!isFirstSetted)
			{
				SetToUICurrentShader (oneBlendEfect.BlendMode.ToString());			
			}
			isFirstSetted = true;
		}
	}

	/// <summary>
	/// Either target may be absent; each is written only when present.
	/// </summary>
	private void SetToUICurrentShader (string s)
	{
		if (CurrentShaderVal)
		{
			CurrentShaderVal.text = s;
		}

		if (WndGamePlay.Instance)
		{
			WndGamePlay.Instance.SetShaderNameText (s);		
		}
	}

	// Use this for initialization
	void Start () 
	{
		ScanChilds (ParentLefts, Lefts);
		ScanChilds (ParentRights, Rights);
		ScanChilds (ParentForwards, Forwards);
		ScanChilds (ParentUp, Ups);
		ScanChilds (ParentBacks, Backs);

		DisableGameObjectsInList (Lefts);
		DisableGameObjectsInList (Rights);
		DisableGameObjectsInList (Forwards);
		DisableGameObjectsInList (Ups);
		DisableGameObjectsInList (Backs);

		// Each list gets its own delay, drawn once here, so the five groups drift out of step with
		// each other.
		StartCoroutine(ShowLoop (Lefts, Random.Range(0.7f, 1.3f)));
		StartCoroutine(ShowLoop (Rights, Random.Range(0.7f, 1.3f)));
		StartCoroutine(ShowLoop (Forwards, Random.Range(0.7f, 1.3f)));
		StartCoroutine(ShowLoop (Ups, Random.Range(0.7f, 1.3f)));
		StartCoroutine(ShowLoop (Backs, Random.Range(0.7f, 1.3f)));

		StartCoroutine (ChangeShadersInGamePlay ());
	}

	IEnumerator ChangeShadersInGamePlay ()
	{
		// The one-second wait comes before the root lookup. Without a car controller on the root
		// the coroutine ends, and modes then change only through BlendNext and BlendPrev calls.
		yield return new WaitForSeconds (1f);

		Transform rootCar = transform.root;

		var carCtrl = rootCar.GetComponent<RCC_CarControllerV3> ();
		if (carCtrl)
		{			
			while (true)
			{
				yield return new WaitForSeconds (5f);
				BlendNext ();
			}
		}
	}

	// Update is called once per frame
	void Update () 
	{
		
	}
}
}
