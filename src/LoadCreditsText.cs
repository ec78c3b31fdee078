/*
 * Loads a text asset into a list of lines and shows a moving window of them on a TextMesh. Start
 * fills the list and draws the first window. Scrolling stays off until MSG_OnDisplay or
 * EnableScrolling turns it on. After that, Update redraws the window each frame and moves it down
 * one line per second.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class LoadCreditsText : MonoBehaviour
{
    public TextAsset TextFile;
    public int LinesToDisplay = 18;

    private string _fullText = string.Empty;
    private List<string> _fullTextStrings = new List<string>();
    private int _lineOffset;
    private float _offset;
    private TextMesh _textMesh;
    private bool _scrolling;

    private void Reset()
    {
        LoadText();
    }

    /// <summary>
    /// When TextFile is null, _fullText stays empty, no lines are added, and the mesh shows
    /// nothing.
    /// </summary>
    private void LoadText()
    {
        if (TextFile != null)
        {
            _fullText = TextFile.text;
        }

        // ReadLine returns null at the end of the text, which ends the loop. Each line is added
        // without its line ending.
        var stringReader = new StringReader(_fullText);
        while (true)
        {
            var s = stringReader.ReadLine();
            if (s == null)
                break;

            _fullTextStrings.Add(s);
        }

        Update();
    }

    private void Start()
    {
        _textMesh = GetComponent<TextMesh>();
        LoadText();

        ResetText();
    }

    /// <summary>
    /// Sent by TicketMenu when it shows the credits screen.
    /// </summary>
    private void MSG_OnDisplay()
    {
        EnableScrolling(true);
    }

    public void EnableScrolling(bool scrolling)
    {
        _scrolling = scrolling;
    }

    private void ResetText()
    {
        _textMesh.text = string.Empty;
        // The window is capped at the line count. Example: with 60 lines, offset 48 and 18 to
        // show, the end is min(66, 60) = 60, so 12 lines are shown.
        int end = _lineOffset + LinesToDisplay;
        end = Math.Min(end, _fullTextStrings.Count);

        for (int i = _lineOffset; i < end; i++)
        {
            _textMesh.text += _fullTextStrings[i];
            _textMesh.text += Environment.NewLine;
        }
    }

    // Update is called once per frame
    private void Update()
    {
        if (!_scrolling) return;

        _textMesh.text = string.Empty;
        int end = _lineOffset + LinesToDisplay;
        end = Math.Min(end, _fullTextStrings.Count);

        for (int i = _lineOffset; i < end; i++)
        {
            _textMesh.text += _fullTextStrings[i];
            _textMesh.text += Environment.NewLine;
        }

        // _offset gathers elapsed seconds, so the window moves one line for each full second.
        _offset += 1*Time.deltaTime;

        if (_offset >= 1)
        {
            _offset = 0;
            _lineOffset++;
        }

        // The offset wraps back to the top after 50 lines, whatever the length of the text.
        if (_lineOffset == 50)
        {
            _lineOffset = 0;
        }
    }
}
