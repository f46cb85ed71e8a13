// Stand-in for the EZ GUI library: the bare types that the game's copies of EZ GUI interfaces and delegates
// name. Nothing calls into them, so they carry no members.

public interface IUIObject
{
}

public interface IEZDragDrop
{
}

public interface IKeyFocusable
{
}

public struct EZDragDropParams
{
}

public struct CSpriteFrame
{
}

public class TextureAnim
{
}
