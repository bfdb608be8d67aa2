/// <summary>
/// Progress callback that takes a message and can set abort through its ref parameter.
/// </summary>
public delegate void UpdateInfo(string info, ref bool abort);
