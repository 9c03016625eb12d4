// Stand-in for the sprite/UI kit's PackedSprite (an animated sprite from a packed atlas).
public class PackedSprite : AutoSpriteBase
{
}
