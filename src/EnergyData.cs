[System.Serializable]
public class EnergyData : UnityEngine.MonoBehaviour
{

	public SpriteText energyData;
	
	// Update is called once per frame
	public virtual void  Update (){
		energyData.Text = "EnergyNum: " + UserInfo.instance.getFuel();
	}
}
