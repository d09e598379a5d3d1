/*
 * Masks listed words in a text. Setting SourctText also resets ResultText. hasFilter then replaces
 * each listed word that it finds with the same number of asterisks and reports whether any word
 * was found.
 */
namespace FoundationHelper
{
    //敏感词过滤:查找SourctText里的敏感词,并把它们换成*
    public class FilterWord
    {
        private string sourctText = string.Empty;
        private string resultText = string.Empty;

        public string SourctText
        {
            get { return sourctText; }
            set
            {
                sourctText = value;
                resultText = value;
            }
        }

        //屏蔽敏感词后的文字
        public string ResultText
        {
            get { return resultText; }
        }

        /// <summary>
        /// The check runs against the unmasked source, but each replacement runs on the growing
        /// result. With the words "ab" and "abc" and the text "abc", "ab" turns the result into
        /// "**c", and "abc" then counts as found but no longer matches anything in the result.
        /// Blank entries are skipped. The match is case-sensitive.
        /// </summary>
        public bool hasFilter(string[] words)
        {
            bool has = false;
            resultText = sourctText;
            foreach (string item in words)
            {
                string word = item.Trim();
                if (word.Length == 0 || !sourctText.Contains(word))
                {
                    continue;
                }
                has = true;
                resultText = resultText.Replace(word, new string('*', word.Length));
            }
            return has;
        }
    }
}
