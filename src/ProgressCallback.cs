/// <summary>
/// Progress of a calculation: the range of work just done.
/// </summary>
internal delegate void ProgressCallback(object sender, RangeEventArgs e);
