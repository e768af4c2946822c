namespace Minenor.LibWeb.CompactListener
{
	public delegate void CompleteRequestDelegate(object sender, ExtractorEventArgs e);
}
