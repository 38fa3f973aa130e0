/*
 * Debug panel that mirrors car control inputs and Photon view ownership onto twin 2d and 3d text
 * sets. Other code pushes values in through SetCarCtrlValues, which writes each value to both
 * sets. RegisaterPhotonView collects views. Every frame Update builds one line per collected view
 * and sends the joined text through SetPhotonOutPut. Other scripts reach the panel through the
 * static Instance assigned in Awake.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GamePlayWndDebug : MonoBehaviour
{
    public static GamePlayWndDebug Instance;

    #region debug ui

    [Header("2d ui")]
    public Text TextCarCtrlCurrentInputType_2d;
    public Text TextCarCtrlAcc_2d;
    public Text TextCarCtrlBrake_2d;
    public Text TextCarCtrlHandBrake_2d;
    public Text TextCarCtrlSteering_2d;
    public Text TextCarCtrlCurrentJoystickNames_2d;

    [Header("3d ui")]
    public Text TextCarCtrlCurrentInputType_3d;
    public Text TextCarCtrlAcc_3d;
    public Text TextCarCtrlBrake_3d;
    public Text TextCarCtrlHandBrake_3d;
    public Text TextCarCtrlSteering_3d;
    public Text TextCarCtrlCurrentJoystickNames_3d;

    [Space]
    [Header("Photon debug")]
    public Text m_TextPunOut_2d;
    public Text m_TextPunOut_3d;

    /// <summary>
    /// This class only adds to the list and never checks for duplicates, so a view registered twice
    /// prints two lines.
    /// </summary>
    public List<PhotonView> m_carPhotonViews = new List<PhotonView>();

    #endregion

    #region public API

    /// <summary>
    /// Numbers go through float.ToString, so they follow the current culture; for example, 0.5 may
    /// show as 0,5. A missing label logs a generic error, and the remaining labels are still
    /// written.
    /// </summary>
    public void SetCarCtrlValues(
        float acc
        , float brake
        , float handBrake
        , float steering
        , string curInputType
        , string curJoystickNames
        )
    {
        if (this.TextCarCtrlCurrentInputType_2d) { this.TextCarCtrlCurrentInputType_2d.text = curInputType; }
        else { Debug.LogError("debug ui text!!!"); }
        if (this.TextCarCtrlAcc_2d) { this.TextCarCtrlAcc_2d.text = acc.ToString(); }
        else { Debug.LogError("debug ui text!!!"); }
        if (this.TextCarCtrlBrake_2d) { this.TextCarCtrlBrake_2d.text = brake.ToString(); }
        else { Debug.LogError("debug ui text!!!"); }
        if (this.TextCarCtrlHandBrake_2d) { this.TextCarCtrlHandBrake_2d.text = handBrake.ToString(); }
        else { Debug.LogError("debug ui text!!!"); }
        if (this.TextCarCtrlSteering_2d) { this.TextCarCtrlSteering_2d.text = steering.ToString(); }
        else { Debug.LogError("debug ui text!!!"); }
        if (this.TextCarCtrlCurrentJoystickNames_2d) { this.TextCarCtrlCurrentJoystickNames_2d.text = curJoystickNames; }
        else { Debug.LogError("debug ui text!!!"); }

        if (this.TextCarCtrlCurrentInputType_3d) { this.TextCarCtrlCurrentInputType_3d.text = curInputType; }
        else { Debug.LogError("debug ui text!!!"); }
        if (this.TextCarCtrlAcc_3d) { this.TextCarCtrlAcc_3d.text = acc.ToString(); }
        else { Debug.LogError("debug ui text!!!"); }
        if (this.TextCarCtrlBrake_3d) { this.TextCarCtrlBrake_3d.text = brake.ToString(); }
        else { Debug.LogError("debug ui text!!!"); }
        if (this.TextCarCtrlHandBrake_3d) { this.TextCarCtrlHandBrake_3d.text = handBrake.ToString(); }
        else { Debug.LogError("debug ui text!!!"); }
        if (this.TextCarCtrlSteering_3d) { this.TextCarCtrlSteering_3d.text = steering.ToString(); }
        else { Debug.LogError("debug ui text!!!"); }
        if (this.TextCarCtrlCurrentJoystickNames_3d) { this.TextCarCtrlCurrentJoystickNames_3d.text = curJoystickNames; }
        else { Debug.LogError("debug ui text!!!"); }
    }

    public void RegisaterPhotonView(PhotonView _netView)
    {
        this.m_carPhotonViews.Add(_netView);
    }

    /// <summary>
    /// UpdatePhotonDebugUi also calls this each frame, so text set here from elsewhere is
    /// overwritten on the next frame while any view is registered.
    /// </summary>
    public void SetPhotonOutPut(string txt)
    {
        if (this.m_TextPunOut_2d)
        {
            this.m_TextPunOut_2d.text = txt;
        }
        else
        {
            Debug.LogError("GamePlayWndDebug : SetPhotonOutPut : m_TextPunOut_2d == null");
        }
        if (this.m_TextPunOut_3d)
        {
            this.m_TextPunOut_3d.text = txt;
        }
        else
        {
            Debug.LogError("GamePlayWndDebug : SetPhotonOutPut : m_TextPunOut_3d == null");
        }
    }

    #endregion

    #region main

    /// <summary>
    /// With no views it returns before writing, so the labels keep their last text instead of being
    /// cleared.
    /// </summary>
    private void UpdatePhotonDebugUi()
    {
        // list is empty
        if (this.m_carPhotonViews.Count < 1)
        {
            return;
        }

        var allPhotonIds = new List<string>();
        for (int i = 0; i < this.m_carPhotonViews.Count; i++)
        {
            // Each line reads like 'isMine = True | ownerId = 1 + | owner.name =' followed by the
            // owner's name and a line break.
            var delim = "isMine = " + this.m_carPhotonViews[i].isMine + " | ownerId = " + this.m_carPhotonViews[i].ownerId + " + | owner.name =" + this.m_carPhotonViews[i].owner.name + "\n";
            allPhotonIds.Add(delim);
        }

        // Joined with no separator because every line already ends in a newline; two views give
        // two lines and a trailing break.
        var result = string.Join(string.Empty, allPhotonIds.ToArray());
        this.SetPhotonOutPut(result);
    }

    #endregion

    #region unity

    // Use this for initialization
    private void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        // Rebuilt every frame, so ownership changes show up without any extra call.
        this.UpdatePhotonDebugUi();
    }

    #endregion
}
