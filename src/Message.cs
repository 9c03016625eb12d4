/// <summary>
/// Carries a name that selects the dispatcher's listeners, plus a sender and optional data.
/// </summary>
[System.Serializable]
public class Message
{
	public string name;
	public object sender;
	public object data;

	public Message(string name, object sender) : this(name, sender, null) {
	}

	public Message(string name, object sender, object data) {
		this.name = name;
		this.sender = sender;
		this.data = data;
	}
}
