/// <summary>
/// утилиты для работы с тектом
/// </summary>
public static class StringTools{

	/// <summary>
	/// Selects the string based on count.
	/// </summary>
	/// <returns>The string based on count.</returns>
	/// <param name="_value">Value.</param>
	/// <param name="_singular">Singular.</param>
	/// <param name="_plural">Plural.</param>
	public static string selectStringBasedOnCount(int _value, string _singular, string _plural) {
		// Only exactly 1 is singular, so 0 and negative numbers get the plural.
		if (_value == 1) return _singular;
		else return _plural;
	}
	/// <summary>
	/// Selects the string based on count.
	/// </summary>
	/// <returns>The string based on count.</returns>
	/// <param name="_value">Value.</param>
	/// <param name="_singular">Singular.</param>
	/// <param name="_plural">Plural.</param>
	/// <param name="_zeroOrLessOutput">Zero or less output.</param>
	public static string selectStringBasedOnCount(int _value, string _singular, string _plural, string _zeroOrLessOutput){
		// Only exactly 1 is singular. Counts of 2 or more are plural, and 0 or negative counts
		// give the separate output.
		if (_value == 1){
			return _singular;
		}
		else if (_value > 0){
			return _plural;
		}
		else{
			return _zeroOrLessOutput;
		}
	}
}
