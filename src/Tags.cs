/// <summary>
/// Fixed object names kept in one place, so every lookup by name uses the same spelling.
/// </summary>
public static class Tags
{
    public const string globalName = "Global";
    public const string gameManagerName = "GameManager";
    public const string UIRootName = "UIRoot";
    public const string uiCameraName = "UICamera";
    public const string wayContainerName = "WayContainer";
}
