public enum screenshotUITabType
{
}
