/*
 * Places the GameObject this component sits on at a fixed position and rotation chosen by the
 * active scene's name. Awake fills a table of StaticCamPosRot entries keyed by scene name. Each
 * OnEnable looks up the active scene and applies its entry, and leaves the transform untouched for
 * scenes not in the table. Unity runs Awake before the first OnEnable, so the table exists before
 * the first lookup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class StaticCameraOnStart : MonoBehaviour
{
    private Dictionary<string, StaticCamPosRot> m_CamSetup;

    private void FillDict()
    {
        m_CamSetup = new Dictionary<string, StaticCamPosRot>();

        string _sceneName;

        Vector3 _campos;
        Vector3 _camrot;

        _sceneName = "BoujmaWinter_day";
        _campos = new Vector3(123f, 35, -222);
        _camrot = new Vector3(0f, 0f, 0f);
        AddPositions(_sceneName, _campos, _camrot);

        _sceneName = "BoujmaWinter_Night";
        _campos = new Vector3(123f, 35, -222);
        _camrot = new Vector3(0f, 0f, 0f);
        AddPositions(_sceneName, _campos, _camrot);

        _sceneName = "Orska_AridDay";
        _campos = new Vector3(-103f, 110, 124 );
        _camrot = new Vector3(0f,106,0f);
        AddPositions(_sceneName, _campos, _camrot);
    }

    private void AddPositions(string _sceneName, Vector3 _pos, Vector3 _eulers)
    {
        StaticCamPosRot _positionSetup = new StaticCamPosRot(_pos, _eulers);
        // Dictionary.Add throws on a duplicate key, so each scene name may appear only once in
        // FillDict.
        m_CamSetup.Add(_sceneName, _positionSetup);
    }

    private void RefreshCamPosRot()
    {
        string _activeSceneName = SceneManager.GetActiveScene().name;
        if (m_CamSetup.ContainsKey(_activeSceneName))
        {
            Vector3 _camPos = m_CamSetup[_activeSceneName].m_pos;
            Vector3 _camRot = m_CamSetup[_activeSceneName].m_EulersRot;
            gameObject.transform.position = _camPos;
            // These are world-space Euler angles; for Orska_AridDay this turns the object 106
            // degrees about Y.
            gameObject.transform.eulerAngles = _camRot;
        }
        else
        {
        }
    }

    private void OnEnable()
    {
        RefreshCamPosRot();
    }

    private void Awake()
    {
        FillDict();
    }
}

public class StaticCamPosRot
{
    public Vector3 m_pos;
    public Vector3 m_EulersRot;

    public StaticCamPosRot(Vector3 _pos, Vector3 _rot)
    {
        m_pos = _pos;
        m_EulersRot = _rot;
    }
}
