namespace HardwareInterface.Pages
{
    /// <summary>The status page of the kiosk's stand-by screen: the page of Index.</summary>
    public class IndexStatus : Index
    {
        public IndexStatus(bool withFooter, bool withLogo) : base(withFooter, withLogo)
        {
        }
    }
}
