// SKELETON
public class VideoAdMenu : Menu
{
    public void ShowError(string text) { throw new System.NotImplementedException(); }
    public void HideMessage() { throw new System.NotImplementedException(); }
    public void ShowNoVideo(string text) { throw new System.NotImplementedException(); }
    public void VideoFinished() { throw new System.NotImplementedException(); }
}
