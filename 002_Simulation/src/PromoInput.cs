/*
 * An input field for promo codes that accepts only ASCII letters in either case, digits and
 * hyphens, checking each typed character through onValidate.
 */
using UnityEngine;

internal class PromoInput : UIInput
{
	// Use this for initialization
	void Start ()
	{
		onValidate += ValidateIt;
	}

	private char ValidateIt(string text, int charIndex, char addedChar)
	{
		if (addedChar >= 'A'
		    && addedChar <= 'Z')
		{
			return addedChar;
		}

		if (addedChar >= 'a'
		    && addedChar <= 'z')
		{
			return addedChar;
		}

		if (addedChar >= '0'
		    && addedChar <= '9')
		{
			return addedChar;
		}

		if (addedChar == '-')
		{
			return addedChar;
		}

		// Returning the null character makes UIInput drop the typed character.
		return '\0';
	}
}
