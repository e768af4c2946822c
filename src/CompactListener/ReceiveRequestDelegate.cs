/*
 * Handler signature taking a sender and ListenerEventArgs, following the usual .NET event pattern.
 */
namespace Minenor.LibWeb.CompactListener
{
	public delegate void ReceiveRequestDelegate(object sender, ListenerEventArgs e);
}
