/*
 * Default and Metric both equal 0, so a zero value reads as either; -1 marks an undefined value.
 */
namespace GalviDex.Base
{
	public enum UnitSystems
	{
		Default = 0,
		Metric = 0,
		Imperial = 1,
		NotDefinedDefaultToMetric = -1
	}
}
