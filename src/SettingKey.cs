/// <summary>
/// The setting of SettingsStore that changed, as its change notification hands it on.
/// </summary>
internal enum SettingKey
{
    Level,
    LowLevel,
    EnableAlerts,
    ShowBanner,
    AutoSave,
    Mode,
    Interval,
    NightStart,
    NightEnd,
    Retries,
    IsLocked,
    IsVisible,
    IsActive,
    UserName,
    IsEnabled,
    IsDirty,
    IsAllowed,
    Notify,
    Compact,
    Labels
}

internal delegate void ChangeHandler(SettingKey key);
