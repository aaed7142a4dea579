/// <summary>
/// Health categories; ManuallySetMax is zero and so is the default value.
/// </summary>
public enum HealthCategory
{
	ManuallySetMax,
	Category1,
	Category2,
	Category3,
	Category4,
	Category5
}
