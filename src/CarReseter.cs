/*
 * Watches a car for being stuck and teleports it back onto the track with a flashing effect. Start
 * caches the child mesh renderers, the Rigidbody and RCCheckPointCounter on the same object,
 * decides whether the car is AI-driven, records the spawn pose, and then polls UpdateCanReset once
 * a second after a ten-second delay. Polling does nothing until the StartRace event sets
 * m_IsRaceStarted. Six slow polls in a row mark the car as needing a reset: AI cars call ResetCar
 * themselves, while a player car gets the reset button in WndGamePlay2 instead, in multiplayer
 * only on the client whose PhotonView isMine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CarReseter : MonoBehaviour
{
    [Header("Debug values. Is can work")]
    public bool m_IsRaceStarted;

    [Header("Debug values. Not edit")]
    public bool m_IsNeedResetCar;
    public bool m_IsAICar;
    public Rigidbody m_MyRigidBody;
    public RCCheckPointCounter m_MyCheckPointCounter;
    public float m_CurrVelocity;
    /// <summary>
    /// Counts consecutive one-second polls at a speed of one unit per second or less; any faster
    /// poll sets it back to zero.
    /// </summary>
    public int m_ZeroSpeedCounter;

    /// <summary>
    /// Spawn pose captured in Start; ResetCar falls back to it when no checkpoint has been passed
    /// yet.
    /// </summary>
    private Vector3 _firstPos;
    private Quaternion _firstRot;

    /// <summary>
    /// Filled once by RefreshRenders, so renderers added to the car later are not part of the
    /// blinking.
    /// </summary>
    List<MeshRenderer> m_AllRenders;
    List<GameObject> listOfChildren;

    /// <summary>
    /// Shared by every running BlinkingCo, so calling ResetCar again while the car is blinking
    /// restarts the three-second window and the shrinking delay for all of them.
    /// </summary>
    private float _tmpDelay;
    private float _blinkStartTime;
    private float m_BlinkingTime = 3f;
    private float m_BlinkTimeOneShotStart = 0.2f;

    /// <summary>
    /// When the gameplay window singleton is missing, nothing is shown and only an error is logged.
    /// </summary>
    void ShowResetButtonForMainCar(bool isShow)
    {
        if (GamePlay.WndGamePlay2.Instance)
        {
            GamePlay.WndGamePlay2.Instance.ShowResetCarButton(isShow);
        }
        else
        {
            Debug.LogError("CarReseter : ShowResetButtonForMainCar : WndGamePlay2.Instanc == null");
        }
    }

    /// <summary>
    /// Moves the car one unit above its last passed checkpoint with that checkpoint's rotation, or
    /// one unit above its spawn pose if no checkpoint has been passed.
    /// </summary>
    public void ResetCar()
    {
        Debug.Log("CarReseter : ResetCar " + transform.name);
        // Blinking starts before the checks below, so the car flashes even when the move is
        // skipped.
        StartBlinking();
        
        // Restarting the count means a still-stuck AI car is reset again at most every six polls,
        // about six seconds.
        m_ZeroSpeedCounter = 0;

        Vector3 upValue = new Vector3(0, 1, 0);

        //спавним не на такой же позиции как чекпоинт а чутка выше
        if (m_MyCheckPointCounter == null)
        {
            Debug.LogError("CarReseter : ResetCar : m_MyCheckPointCounter == null");
            return;
        }

        if (m_MyCheckPointCounter.m_LastPassedCheckPoint == null)
        {
            Debug.LogError("CarReseter : ResetCar : _checkPoints == null. Cant rezet car without last waypoint data, will reset on spwn pos");
            // The body is kinematic only while the new pose is written, then handed back to
            // physics.
            m_MyRigidBody.isKinematic = true;
            m_MyRigidBody.transform.position = _firstPos + upValue;
            m_MyRigidBody.transform.rotation = _firstRot;
            m_MyRigidBody.isKinematic = false;
            return;
        }

        Transform tmpCheckPoint = m_MyCheckPointCounter.m_LastPassedCheckPoint.transform;

        // Unity's bool check on an object also rejects a checkpoint whose object has been
        // destroyed.
        if (tmpCheckPoint)
        {
            m_MyRigidBody.isKinematic = true;
            m_MyRigidBody.transform.position = tmpCheckPoint.position + upValue;
            m_MyRigidBody.transform.rotation = tmpCheckPoint.rotation;
            m_MyRigidBody.isKinematic = false;
        }
    }

    void OnRaceStart() 
    {
        m_IsRaceStarted = true;
    }

    /// <summary>
    /// Invoked by name from Start every second. Example: speeds 0.5, 0.3, 0.8, 0.2, 0.1 and 0.4
    /// raise the counter to 6 on the sixth poll, so a reset is requested; a single poll at 1.5 in
    /// between would put it back to 0 and the six polls would start over.
    /// </summary>
    void UpdateCanReset()
    {
        if (m_IsRaceStarted == false)
        {
            return;
        }

        // If either component was not found in Start, the stuck check never runs.
        if (m_MyRigidBody == null || m_MyCheckPointCounter == null)
        {
            return;
        }


        m_CurrVelocity = m_MyRigidBody.velocity.magnitude;

        //если скорость есть.то заресэтить таймер
        if (m_CurrVelocity > 1)
        {
            m_ZeroSpeedCounter = 0;
        }

        //если нет скорости (на каждый тик- то плюс таймер
        if (m_CurrVelocity <= 1)
        {
            m_ZeroSpeedCounter++;
        }

        //если таймер отработал шесть тиков то ставим переменнуюю что нужно сбросить клик
        if (m_ZeroSpeedCounter >= 6)
        {
            m_IsNeedResetCar = true;
        }
        else
        {
            m_IsNeedResetCar = false;
        }

        NeedResetCar(m_IsNeedResetCar);
    }

    /// <summary>
    /// Runs on every poll, so a player car's reset button follows isNeed each second; AI cars never
    /// touch the UI. The two player branches differ only in the value they pass on.
    /// </summary>
    void NeedResetCar(bool isNeed)
    {

        //сброс авто при исправлении машины
        if (m_IsAICar && isNeed)
        {
            ResetCar();
        }

        //ИМЕННО ПРИ ПОЯВЛЕНИИ КНОПКИ (не на финише?) то сбросить юай кнопку расерсброс
        if (m_IsAICar == false && isNeed == true)
        {
            if (GlobalMultiplayerValues.IsMultiplayer == false)
            {
                ShowResetButtonForMainCar(isNeed);
            }
            else
            {
                PhotonView tmpTransformView = transform.GetComponent<PhotonView>();
                // Only the locally owned car drives this client's button; a car without a
                // PhotonView shows nothing in multiplayer.
                if (tmpTransformView != null && tmpTransformView.isMine)
                {
                    ShowResetButtonForMainCar(isNeed);
                }
            }
        }


        //ИМЕННО ПРИ ИСЧЕЗНОВЕНИИ КНОПКИ то сбросить юай кнопку расерсброс
        if (m_IsAICar == false && isNeed == false)
        {
            if (GlobalMultiplayerValues.IsMultiplayer == false)
            {
                ShowResetButtonForMainCar(isNeed);
            }
            else
            {
                PhotonView tmpTransformView = transform.GetComponent<PhotonView>();
                if (tmpTransformView != null && tmpTransformView.isMine)
                {
                    ShowResetButtonForMainCar(isNeed);
                }
            }
        }

    }

    /// <summary>
    /// Collects the MeshRenderers of every descendant found by GetChildRecursive; a MeshRenderer on
    /// the root object itself is not included.
    /// </summary>
    void RefreshRenders()
    {
        listOfChildren = new List<GameObject>();
        m_AllRenders = new List<MeshRenderer>();

        GetChildRecursive(gameObject);

        foreach (GameObject transformList in listOfChildren)
        {
            MeshRenderer tmpRenderer = transformList.transform.GetComponent<MeshRenderer>();
            if (tmpRenderer)
            {
                m_AllRenders.Add(tmpRenderer);
            }
        }
    }

    /// <summary>
    /// Depth-first walk that adds each child before that child's own children. listOfChildren must
    /// already be created before the call.
    /// </summary>
    void GetChildRecursive(GameObject obj)
    {
        if (obj == null)
            return;

        foreach (Transform child in obj.transform)
        {
            if (child == null)
                continue;
            listOfChildren.Add(child.gameObject);
            GetChildRecursive(child.gameObject);
        }
    }

    void StartBlinking()
    {
        StartCoroutine(BlinkingCo());
    }

    /// <summary>
    /// Hides and shows the renderers with a delay that starts at 0.2 s and shrinks by 0.01 s per
    /// cycle, so the flashing speeds up. Cycles last 0.4, 0.38, 0.36 s and so on. Elapsed time is
    /// checked only before each cycle, so the loop ends after ten cycles, at about 3.1 s, slightly
    /// past m_BlinkingTime.
    /// </summary>
    IEnumerator BlinkingCo()
    {
        _tmpDelay = m_BlinkTimeOneShotStart;
        _blinkStartTime = Time.time;
        while (Time.time - _blinkStartTime < m_BlinkingTime)
        {
            ShowwAllRenders(false);
            yield return new WaitForSeconds(_tmpDelay);
            ShowwAllRenders(true);
            yield return new WaitForSeconds(_tmpDelay);
            if (_tmpDelay > 0.01f)
            {
                _tmpDelay -= 0.01f;
            }
        }
        ShowwAllRenders(true);
    }

    /// <summary>
    /// Each entry is checked first, so renderers destroyed after RefreshRenders are skipped.
    /// </summary>
    void ShowwAllRenders(bool _isShow)
    {
        foreach (MeshRenderer renderNow in m_AllRenders)
        {
            if (renderNow)
            {
                renderNow.enabled = _isShow;
            }
        }
    }

    void FoundRigidBody()
    {
        m_MyRigidBody = transform.GetComponent<Rigidbody>();
        if (m_MyRigidBody == null)
        {
            Debug.LogError("CarReseter : FoundRigidBody : == null");
        }
    }

    void FoundCheckPointCounter()
    {
        m_MyCheckPointCounter = transform.GetComponent<RCCheckPointCounter>();
        if (m_MyCheckPointCounter == null)
        {
            Debug.LogError("CarReseter : FoundCheckPointCounter : == null");
        }
    }

    /// <summary>
    /// Whether RCC_AICarController sits on the same object is what makes this car AI-driven for the
    /// reset logic.
    /// </summary>
    void CheckAi()
    {
        if (transform.GetComponent<RCC_AICarController>())
        {
            m_IsAICar = true;
        }
        else
        {
            m_IsAICar = false;
        }
    }


    // Start is called before the first frame update
    void Start()
    {
        RefreshRenders();
        FoundRigidBody();
        FoundCheckPointCounter();
        CheckAi();

        // Hides a player car's reset button at start; for an AI car this call does nothing.
        NeedResetCar(false);

        // The first poll comes ten seconds after Start and then one every second. The method is
        // looked up by this string, so the string must match UpdateCanReset's name.
        InvokeRepeating("UpdateCanReset", 10f, 1f);

        // Captured after the setup above, from the pose the car has in its first frame.
        _firstPos = transform.position;
        _firstRot = transform.rotation;

        RCEventHandler.StartRace += OnRaceStart;
    }


}
