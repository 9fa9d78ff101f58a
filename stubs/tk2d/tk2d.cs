// Stands in for 2D Toolkit's tk2dSpriteCollectionData: a named sprite collection asset.
public class tk2dSpriteCollectionData : UnityEngine.Object
{
}
