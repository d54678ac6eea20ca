/*
 * One entry in the wave list: a sub-wave header when waveFlg, otherwise an enemy with unitID and
 * unitCount that Wave.WaveSave encodes. While a palette button is dragged over a set entry, it
 * inserts a half-transparent placeholder after it and removes it when the drag leaves; a drop
 * inserts a real entry at the same place. Wave.OvewFlg keeps placeholders to one at a time, and
 * Wave.WaveListUpdate keeps ListIndex and subWave current.
 */
using UnityEngine;

public class WaveItem : MonoBehaviour {

	public bool waveFlg = false;
	public GameObject waku;
	
	public int unitID = -1;
	public int unitCount = 1;
	
	public int ListIndex;
	
	public bool setFlg = false;
	public int subWave;
	
	private Wave sceneManager;
		
	private UILabel unitCountLabel;
	
	void Awake () {
		sceneManager = GameObject.Find("SceneManager").GetComponent<Wave>();
		
		unitCountLabel = transform.Find ("UnitDispContainer/UnitCount").GetComponent<UILabel>();
	}
	
	/// <summary>
	/// Counts run 1..50, or 1..5 for unit IDs 16 and up: count 5 of unit 17 plus 1 stays 5.
	/// Reaching 0 marks the item unset and has Wave remove the first unset item in the list.
	/// </summary>
	public void ChangeCount(int value){
		int MaxCount = 50;
		if (unitID>=16) MaxCount = 5;
		
		unitCount += value;
		
		if (unitCount > MaxCount) unitCount = MaxCount;
		
		if (unitCount <= 0) {
			ADX2SoundManager.instance.PlaySe("SE_CANCEL");
			setFlg = false;
			
			sceneManager.WaveListDeleteSpace();
		}
		else
			unitCountLabel.text = ""+unitCount;
	}
	
	public void OnDragOver () {
		if (!setFlg) return;
		if (sceneManager.OvewFlg) return;
		if (!sceneManager.DragFlg) return;
		
		// Skip when the dragged unit is already in this sub-wave.
		if (sceneManager.WaveListCheck(subWave,sceneManager.DragItem.GetComponent<WaveEditButton>().userDeckUnitID)) return;
		
		sceneManager.WaveListAdd(false,ListIndex+1,false,1,0,sceneManager.DragItem);
		sceneManager.WaveListUpdate();
		
		sceneManager.OvewFlg = true;
	}
	
	public void OnDragOut () {
		if (!setFlg) return;
		if (!sceneManager.OvewFlg) return;
		if (!sceneManager.DragFlg) return;
		
		sceneManager.WaveListDeleteSpace();
		
		sceneManager.OvewFlg = false;
	}
	
	void OnDrop(GameObject dropItem){
		if (!setFlg) return;
		
		if (dropItem.GetComponent<WaveEditButton>()){
			// 既に設定済みなら何もしない
			if (sceneManager.WaveListCheck(subWave,dropItem.GetComponent<WaveEditButton>().userDeckUnitID)) return;
			
			ADX2SoundManager.instance.PlaySe("SE_EQUIP");
			
			sceneManager.WaveListAdd(false,ListIndex+1,true,1,0,dropItem);
			sceneManager.WaveListUpdate();
			
			sceneManager.OvewFlg = false;
		}
	}
}
