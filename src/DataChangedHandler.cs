/// <summary>
/// Template or roster data was confirmed, cancelled, loaded or added.
/// </summary>
internal delegate void DataChangedHandler(object sender, DataEventArgs e);
