/*
 * Declares the handler delegate taking a sender and AdditionalFunctionEventArgs.
 */
namespace Minenor.ExpressionEvaluation
{
	public delegate void AdditionalFunctionEventHandler(object sender, AdditionalFunctionEventArgs e);
}
