/// <summary>
/// Eighteen independent boolean options held in a value type, so each copy carries its own
/// settings, and a default instance has all of them false.
/// </summary>
internal struct CommentSettings
{
    public bool Option01;
    public bool Option02;
    public bool Option03;
    public bool Option04;
    public bool Option05;
    public bool Option06;
    public bool Option07;
    public bool Option08;
    public bool Option09;
    public bool Option10;
    public bool Option11;
    public bool Option12;
    public bool Option13;
    public bool Option14;
    public bool Option15;
    public bool Option16;
    public bool Option17;
    public bool Option18;
}
