/*
 * Shows a text readout of the main racer's car settings. Start subscribes to
 * RCEventHandler.MainRacerEnter, whose handler keeps the racer's RCC_CarControllerV3 and reads its
 * Rigidbody mass. Update then rebuilds the Text every frame from those values.
 */
using UnityEngine;
using UnityEngine.UI;

public class RCDisplayCarStats : MonoBehaviour
{
    public RCC_CarControllerV3 m_RCCCarController;
    private Text m_Info;
    float Mass;
    // Use this for initialization
    void Start()
    {
        RCEventHandler.MainRacerEnter += (Transform Racer) =>
        {
            this.m_RCCCarController = Racer.GetComponent<RCC_CarControllerV3>();
            // Mass is read once, when the racer enters, so later changes to the Rigidbody mass do
            // not show in the readout.
            this.Mass = Racer.GetComponent<Rigidbody>().mass;
        };
        m_Info = GetComponent<Text>();
        m_Info.text = string.Empty;
    }
    // Update is called once per frame
    void Update()
    {
        // Until MainRacerEnter has fired the controller is null, so the text stays as the empty
        // string set in Start.
        if (m_RCCCarController != null)
        {
            m_Info.text = "Name: " + m_RCCCarController.name;
            m_Info.text += "\n Wheel Type : " + m_RCCCarController._wheelTypeChoise;
            m_Info.text += "\n Max Speed: " + m_RCCCarController.maxspeed;
            m_Info.text += "\n Gear Shift Dealy : " + m_RCCCarController.gearShiftingDelay;
            m_Info.text += "\n Max Torque : " + m_RCCCarController.engineTorque;
            m_Info.text += "\n Max RPM : " + m_RCCCarController.maxEngineRPM;
            m_Info.text += "\n ABS: " + m_RCCCarController.ABS +
                "\n Abs Threshold: " + m_RCCCarController.ABSThreshold;
            m_Info.text += "\n TCS : " + m_RCCCarController.TCS +
                           "\n TCS Threshold : " + m_RCCCarController.TCSThreshold;
            m_Info.text += "\n ESP : " + m_RCCCarController.ESP +
                           "\n ESP Threshold : " + m_RCCCarController.ESPThreshold;
            m_Info.text += "\n Mass : " + Mass;
        }
    }
}
