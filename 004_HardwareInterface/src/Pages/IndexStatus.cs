namespace HardwareInterface.Pages
{
    /// <summary>The status page of the kiosk's stand-by screen: the page of Index, reloaded every 10 seconds.</summary>
    public class IndexStatus : Index
    {
        public IndexStatus(bool withFooter, bool withLogo) : base(withFooter, withLogo)
        {
        }

        public override string Header()
        {
            return base.Header() + "<meta http-equiv=\"refresh\" content=\"10\">";
        }
    }
}
