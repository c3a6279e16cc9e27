/// <summary>
/// Declares a void callback that receives a sender object and a message string.
/// </summary>
public delegate void GetMessageDelegate(object sender, string e);
