/*
 * Holds two strings fixed at construction; the setters are private, so neither value changes
 * afterwards, and null is stored as given.
 */
using SyvoRix.CodeSMART.Features.CodeHighlighting;

/// <summary>
/// A container of two strings.
/// </summary>
internal sealed class StringPair
{
	private string first = null;

	private string second = null;

	public StringPair(string firstValue, string secondValue)
	{
		SetFirst(firstValue);
		SetSecond(secondValue);
	}

	public string GetFirst()
	{
		return first;
	}

	private void SetFirst(string value)
	{
		first = value;
	}

	public string GetSecond()
	{
		return second;
	}

	private void SetSecond(string value)
	{
		second = value;
	}
}
