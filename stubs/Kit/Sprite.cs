// Stand-in for the sprite/UI kit's Sprite (an animated sprite).
public class Sprite : AutoSpriteBase
{
}
