/*
 * Shows one of four fixed quotes with its author, chosen at random when the scene starts.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class QuotesManager : MonoBehaviour
{
    public Text quote;
    public Text author;

    int randomNumber;

    string[] quoteList = new string[4];
    string[] authorList = new string[4];

    void Start()
    {
        FillQuotes();
        FillAuthors();
        // Seeded from the current millisecond, 0 to 999, so the pick varies between runs.
        UnityEngine.Random.seed = DateTime.Now.Millisecond;
        // The integer Range excludes its upper bound, giving 0 to 3. The same index is used for
        // both arrays, so each quote stays paired with its author.
        randomNumber = UnityEngine.Random.Range(0, quoteList.Length);
        quote.text = quoteList[randomNumber];
        author.text = authorList[randomNumber];
    }

    void FillQuotes()
    {
        quoteList[0] = "One way to get the most out of life\n is to look upon it as an adventure.";
        quoteList[1] = "Learn from yesterday, live for today, hope for tomorrow.\n The important thing is not to stop questioning.";
        quoteList[2] = "It's not what you look at that matters.\n It's what you see.";
        quoteList[3] = "It's the little details that are vital.\n Little things make big things happen.";
    }

    void FillAuthors()
    {
        authorList[0] = "William Feather";
        authorList[1] = "Albert Einstein";
        authorList[2] = "Henry David Thoreau";
        authorList[3] = "John Wooden";
    }

    void Update()
    {

    }
}
