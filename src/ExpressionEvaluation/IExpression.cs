/*
 * Defines an object holding settable expression text that evaluates to an object.
 */
namespace Minenor.ExpressionEvaluation
{
	public interface IExpression
	{
		string Expression { get; set; }

		object Evaluate();
	}
}
