/// <summary>
/// Handler signature taking the sender and its FontChangeEventArgs.
/// </summary>
internal delegate void ResultHandler(object sender, FontChangeEventArgs args);
