using System;

/// <summary>
/// A step or host control has loaded.
/// </summary>
internal delegate void LoadedHandler(object sender, EventArgs e);
