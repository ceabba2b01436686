/*
 * Colours a row of star sprites: the rounded score gives how many leading stars take the orange
 * rated colour, and the rest turn black.
 */
using System.Collections.Generic;
using UnityEngine;

internal class RobotShopRating : MonoBehaviour
{
    public List<UISprite> Stars;

    internal static Color ratedColor = new Color((252/255.0f), 131/255.0f, 20/255.0f);
    internal static Color unRatedColor = Color.black;

    public void Set(double score)
    {
        // number of 'on' stars = round score to whole number
        int numberOfStars = Mathf.RoundToInt((float)score);

        // Mathf.RoundToInt sends halves to the even number, so 2.5 lights 2 stars and 3.5 lights
        // 4.
        SetScore(this.Stars, numberOfStars);
    }

    /// <summary>
    /// numberOfStars must not exceed stars.Count, or the first loop indexes past the list; zero or
    /// a negative count leaves every star unrated.
    /// </summary>
    public static void SetScore(List<UISprite> stars, int numberOfStars)
    {
        //set the 'on' stars
        int star = 0;
        for (; star < numberOfStars; star++)
        {
            stars[star].color = ratedColor;
        }

        //set the 'off' stars
        for (; star < stars.Count; star++)
        {
            stars[star].color = unRatedColor;
        }
    }
}
