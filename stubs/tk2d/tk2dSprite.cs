// Stand-in for tk2d's tk2dSprite: a sprite from a collection, shown by name.
public class tk2dSprite : tk2dBaseSprite
{
    public string spriteName;

    public void SetSprite(string newSpriteName)
    {
        spriteName = newSpriteName;
    }
}
