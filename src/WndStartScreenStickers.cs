/*
 * Drives the start screen sticker window by passing sticker button clicks to the CarSticker
 * component of the car that PaintShopCarManager currently shows. That component is looked up again
 * on every enable, and RegselectedCar can also set it directly. m_SelectedStickerNum records the
 * last chosen sticker and is reset to -1 on delete. Escape, Jump or Cancel input returns to the
 * garage.
 */
using UnityEngine;
using Garage;
using StartScreen;

public class WndStartScreenStickers : MonoBehaviour {
	
	public CarSticker m_SelectedCarSticker;
    [Header("Debug:")]
	public int m_SelectedStickerNum = -1;
	
	public WndStartScreenStickers(){}
	
	
   
	/// <summary>
	/// Sets the target component directly. The next enable replaces it with the current paint-shop
	/// car's component.
	/// </summary>
	public  void RegselectedCar( CarSticker _sticker)
	{
		m_SelectedCarSticker=_sticker;
	}
	
    public void OnClick_Sticker(int _num)
	{		
		
		
		Debug.Log("WndStartScreenStickers : OnClick_Sticker "+_num);
		
		if(m_SelectedCarSticker)
		{
			m_SelectedCarSticker.OnStickerSlected(_num);
		}
		else
		{
			Debug.LogError("WndStartScreenStickers : OnClick_Sticker : m_SelectedCarSticker == null");	
		}
		
		m_SelectedStickerNum=_num;
	}
	
	
	
	public void OnClick_StickersDelete ()
	{
		Debug.Log("WndStartScreenStickers : OnClick_StickersDelete ");
		if(m_SelectedCarSticker)
		{
			m_SelectedCarSticker.OnStickersDelete();
		}
		else
		{
			 Debug.LogError("WndStartScreenStickers : OnClick_StickersDelete : m_SelectedCarSticker == null");	
		}
		
		m_SelectedStickerNum=-1;
	}
	

	public void OnClickedBack()
	{
		Debug.Log ("WndStartScreenStickers : OnClickedBack");
		
		if(StartScreenRootUiCtrl.Instance)
		{
			StartScreenRootUiCtrl.Instance.Show_Garage();
		}
		else
		{
			Debug.LogError("WndStartScreenStickers : OnClickedBack : StartScreenRootUiCtrl.Instance == null");
		}
	}
	
	bool isBackDown = false, isBackUp = false;

	void UpdateBackButton() {
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonUp("Jump") || Input.GetButtonUp("Cancel")) {
			isBackDown = true;
		}
		
		// The release check covers only Escape and Jump. A Cancel button-up therefore sets only
		// isBackDown, and back waits for a later Escape release or Jump button-up.
		if (Input.GetKeyUp(KeyCode.Escape) || Input.GetButtonUp("Jump")  ) {
			isBackUp = true;
		}
		
		if (isBackDown && isBackUp) {
			OnClickedBack();
			isBackDown = false;
			isBackUp = false;
			
		}
	}
	
	
	
	/// <summary>
	/// If PaintShopCarManager has no instance, the previous m_SelectedCarSticker is kept and
	/// nothing is logged. If the current car has no CarSticker, the field becomes null and clicks
	/// only log errors.
	/// </summary>
	void RefreshSelectedCar() {
		Debug.Log("WndStartScreenStickers : RefreshSelectedCar");
		if(PaintShopCarManager.Instance) {
			Transform _curCar = PaintShopCarManager.Instance.CurrentCarTransform;
			
			if (_curCar==null) {
				Debug.LogError("WndStartScreenStickers : RefreshSelectedCar : _curCar == null");	
				return;
			}
			
			m_SelectedCarSticker =_curCar.GetComponent<CarSticker>();
			
			 if (m_SelectedCarSticker==null) {
			 	Debug.LogError("WndStartScreenStickers : RefreshSelectedCar : m_SelectedCarSticker == null");	
				return;
			 }
		}
	}
	
	// Update is called once per frame
	void Update () {
		UpdateBackButton();
	}
	
	void OnEnable() {
		RefreshSelectedCar();
	}
}
