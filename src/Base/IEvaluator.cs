/*
 * Expression evaluation contracts: IEvaluatorFabric loads expressions and hands out IEvaluator
 * instances, which compute results and can read property values from an IEvaluatableEntity.
 */
namespace GalviDex.Base
{
	public interface IEvaluatableEntity
	{
		string GetPropertyValueForEvaluation(string propertyName);
	}

	public interface IEvaluator
	{
		object GetExpressionResult(string _expression = null, IEvaluatableEntity entityDataProvider = null
			, object context = null, ICounter counterProvider = null, string value = null);
	}

	public interface IEvaluatorFabric
	{
		IEvaluator GetEvaluator(string expression, IEvaluatableEntity entityDataProvider = null);
		WTXResult LoadExpressions(string[] _expressions);
	}
}
