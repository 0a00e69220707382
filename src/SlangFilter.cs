/*
 * Stores slang words in a character trie and scans text against it, skipping punctuation inside a
 * match and folding lowercase ASCII letters to uppercase before each lookup. filter masks each
 * matched span with asterisks of equal length, and hasSlang reports whether any start position
 * matches. Both rely on match, which walks the trie from pRoot.
 */
#region using

using System.Collections.Generic;

#endregion

public class SlangNode
{
    public SlangNode()
    {
        // Children are keyed by character code, one trie level per character.
        dic = new Dictionary<int, SlangNode>();
        m_bLeafNode = false;
    }

    private bool m_bLeafNode;
    private string m_strReplace;

    private Dictionary<int, SlangNode> dic;

    public SlangNode findChild(int idx)
    {
        if (!dic.ContainsKey(idx))
        {
            return null;
        }

        return dic[idx];
    }

    /// <summary>
    /// Returns the existing child for idx or creates it, so words sharing a prefix reuse the same
    /// path.
    /// </summary>
    public SlangNode addChild(int idx)
    {
        if (!dic.ContainsKey(idx))
        {
            dic.Add(idx, new SlangNode());
        }
        return dic[idx];
    }

    public bool isLeafNode()
    {
        return m_bLeafNode;
    }

    public void setLeafNode(bool value)
    {
        m_bLeafNode = value;
    }

    public void setReplace(string pReplace)
    {
        if (pReplace != null)
        {
            m_strReplace = pReplace;
        }
    }
}


public class SlangFilter
{
    public SlangNode pRoot;

    public SlangFilter()
    {
        pRoot = new SlangNode();
    }

    private static string s_Punctuations = " `~!@#$%^&*()-_=+\\|[{]};:'\",<.>/?";
    
    public string filter(string original)
    {

        string result = original;

        for (int i = 0; i < original.Length; )
        {
            // Each position is tried as a match start; after a hit the scan resumes past the
            // matched span.
            int len = match(original.Substring(i, original.Length - i));

            if (len > 0)
            {
                string replaceWord = string.Empty;
                for (int j = 0; j < len; j++)
                {
                    replaceWord += "*";
                }
                string oldWord = original.Substring(i, len);
                // Replace masks every occurrence of that exact span in the whole result, not only
                // the one at i.
                result = result.Replace(oldWord, replaceWord);
                i += len;
            }
            else
            {
                i++;
            }
        }

        return result;
    }

    /// <summary>
    /// Returns how much of text was consumed up to the first word end reached, counting skipped
    /// punctuation, or 0 if none. Text starting with punctuation never matches. With "AB" added,
    /// "a-bc" returns 3.
    /// </summary>
    public int match(string text)
    {
        if (text.Length <= 0 || text == string.Empty)
        {
            return 0;
        }

        if (isPunctutation(text[0]))
        {
            return 0;
        }

        SlangNode pNext;
        pNext = pRoot;
        for (int i = 0; i < text.Length;)
        {
            if (isPunctutation(text[i]))
            {   //그냥 무시한다.
                ++i;
                continue;
            }

            // Lowercase a to z (97 to 122) is shifted to uppercase; addSlang stores characters
            // unchanged, so ASCII letters in slang words must be added in uppercase to be found.
            int k = text[i];
            if (k >= 97 && k <= 122)
            {
                k -= 32;
            }

            pNext = pNext.findChild(k);
            if (pNext == null)
            {
                return 0;
            }

            // Stops at the shortest word on the path, so with both "AB" and "ABC" added the
            // reported match is "AB".
            if (pNext.isLeafNode())
            {
                return (i + 1);
            }
            ++i;
        }

        return 0;
    }

    public bool isPunctutation(char c)
    {
        if (s_Punctuations.IndexOf(c) > -1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Adds one trie level per character and marks the last node as a word end; words over 256
    /// characters are skipped without error.
    /// </summary>
    public void addSlang(string slang, string replaceWord)
    {
        if (slang.Length > 256)
        {
            return;
        }

        SlangNode pNext;
        pNext = pRoot;
        for (int i = 0; i < slang.Length; i++)
        {
            pNext = pNext.addChild(slang[i]);
        }

        pNext.setLeafNode(true);
        pNext.setReplace(replaceWord);
    }

    /// <summary>
    /// Tries every start position and returns at the first hit.
    /// </summary>
    public bool hasSlang(string original)
    {
        for (int i = 0; i < original.Length; i++)
        {
            if (match(original.Substring(i, original.Length - i)) > 0)
            {
                return true;
            }
        }

        return false;
    }
}
