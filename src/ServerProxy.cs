/*
 * Holds the static server addresses and script names plus one shared ServerProxy, and turns
 * asynchronous HTTP replies into messages. FinishGetInfo is a completion callback: it ends the
 * pending request, reads the whole reply body as text, and dispatches it through MsgCenter tagged
 * with GET_INFO.
 */
using System.Runtime.CompilerServices;

[System.Serializable]
    public class ServerProxy : MsgDispatcher
{
    [System.NonSerialized]
        public static string url = "http://app.game-server.example/";
    
    [System.NonSerialized]
        public static string cdn = "http://app.game-server.example/";
    
    [System.NonSerialized]
        public static string GET_INVENT = "getInventID.php";
    
    [System.NonSerialized]
        public static string SEND_INVENT = "sendInvent.php";
    
    [System.NonSerialized]
        public static string GET_FRIEND = "getFriendList.php";
    
    [System.NonSerialized]
        public static string GET_INFO = "GET_INFO";
    
    [System.NonSerialized]
        public static string SAVE_COMPLETE = "SAVE_COMPLETE";
    
    [System.NonSerialized]
        public static ServerProxy instance = new ServerProxy();
    
    [System.NonSerialized]
        public static bool isUseServerData = true;
    
    private string hostURLBase;
    
    private ServerProxy ()
    {
        hostURLBase = "http://app.game-server.example/sw_social/";
    }
    
    public virtual string getURLBase ()
    {
        return hostURLBase;
    }
    
    public virtual void getInfo ( string name  )
    {
    }
    
    private void FinishGetInfo ( System.IAsyncResult result  )
    {
        // AsyncState must be the HttpWebRequest that started the call, otherwise the cast gives
        // null and EndGetResponse throws.
        System.Net.HttpWebResponse response = (result.AsyncState as System.Net.HttpWebRequest).EndGetResponse(result) as System.Net.HttpWebResponse;
        System.IO.Stream strm = response.GetResponseStream();
        System.IO.StreamReader reader = new System.IO.StreamReader(strm);
        string responseS = reader.ReadToEnd();
        reader.Close();
        strm.Close();
        response.Close();
        // Listeners match on GET_INFO; the payload is the raw body text and the sender is this
        // proxy.
        Message m = new Message(ServerProxy.GET_INFO,this,responseS);
        MsgCenter.instance.dispatch(m);
        UnityEngine.Debug.Log((" response: "+responseS));
    }
    
    private void finishSaveData ( System.IAsyncResult result  )
    {
        UnityEngine.Debug.Log("save complete");
    }
}
