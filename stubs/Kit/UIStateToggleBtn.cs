// Stand-in for the sprite/UI kit's UIStateToggleBtn: a button that steps through named states on each tap.
public class UIStateToggleBtn : UIButton
{
	public string[] states = { "True", "False" };
	public int curState;

	public string StateName
	{
		get { return states[curState]; }
	}

	public override void Tap()
	{
		if (controlIsEnabled)
			curState = (curState + 1) % states.Length;
		base.Tap();
	}
}
