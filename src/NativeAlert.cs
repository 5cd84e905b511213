/// <summary>
/// Shows a titled message with one OK button through EtceteraAndroid.
/// </summary>
public class NativeAlert {

  public NativeAlert ()
  {
  }
  
  public static void Alert(string title, string message)
  {
    EtceteraAndroid.showAlert(title, message, "OK");
  }
}
