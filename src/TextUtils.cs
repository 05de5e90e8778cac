/*
 * Turns text into shingles for comparison. In normal mode, text split on spaces yields overlapping
 * groups of shingleLength words, deduplicated by hash. In fast mode, text is split on runs of
 * punctuation, whitespace and digits, and each piece becomes one shingle. ClearString normalizes
 * every shingle's text. Page text goes through the same two schemes to give ResultShingles that
 * carry the page URL and the hash of the cleared text, which is the value Shingle.Hash yields for
 * equal Text, so the two can be matched by Hash. The class also batches shingles by 300 and
 * samples a tenth of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.XPath;
using System.Web;
using HtmlAgilityPack;

namespace PFSearch
{
    public class TextUtils
    {
        public TextUtils()
        {

        }

        /// <summary>
        /// In fast mode shingleLength is not used.
        /// </summary>
        public static List<Shingle> GetShinglesByCriteria(bool isFastCheck, int shingleLength, string text)
        {
            if (isFastCheck)
            {
                return GetShinglesFromStringFastPrecise(text);
            }
            else
            {
                return GetShinglesFromString(text, shingleLength);
            }
        }

        public static List<ResultShingle> GetResultShingles(bool isFastCheck, int shingleLength, string text, string url)
        {
            if (isFastCheck)
            {
                return GetResultShinglesFastPrecise(text, url);
            }
            else
            {
                return GetResultShingles(text, shingleLength, url);
            }
        }

        /// <summary>
        /// Wraps the whole text in one shingle; shingleLength is not used by either branch.
        /// </summary>
        public static Shingle GetShingleFromString(bool isFastCheck, int shingleLength, string text)
        {
            if (isFastCheck)
            {
                return GetShingleFromStringFastPrecise(text);
            }
            else
            {
                return GetShingleFromString(text);
            }
        }

        /// <summary>
        /// Builds groups of shingleLength words sliding by one word, dropping repeats with the same
        /// hash. For "a b c d e" and length 2 the groups are "a b", "b c", "c d" and "d e", so a
        /// group can match a snippet or a page wherever it starts there.
        /// </summary>
        private static List<Shingle> GetShinglesFromString(string s, int shingleLength)
        {
            

            List<string> tempList = new List<string>();
            List<Shingle> resultList = new List<Shingle>();

            // Splitting on spaces alone leaves tabs and newlines inside words.
            var words = s.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < words.Length; i++)
            {
                tempList.Add(words[i]);
                var originalText = string.Join(" ", tempList.ToArray()).Trim();
                var clearedText = ClearString(originalText);


                // The word count grows by one per pass, so a group is emitted exactly when it
                // reaches shingleLength words; text with fewer words than that yields an empty
                // list.
                if (originalText.Split(' ').Length >= shingleLength)
                {
                    var shingle = new Shingle()
                    {
                        Text = clearedText,
                        OriginalText = originalText,
                        Length = shingleLength
                    };


                    // The hash is taken from the cleared text, so groups that clear to the same
                    // string count as one. With length 2, "to be" and "be or" both clear to an
                    // empty string, and only the first is kept. The scan is linear, so the cost of
                    // deduplication grows with the square of the group count.
                    var shingleData = resultList.Where(ss => ss.Hash == shingle.Hash).FirstOrDefault();
                    if (shingleData == null)
                    {
                        resultList.Add(shingle);
                    }

                    tempList = new List<string>();
                    // This moves i back to the group's first word, and the loop's i++ then resumes
                    // at its second word, so each group starts one word after the previous one.
                    i = i - originalText.Split(' ').Length + 1;
                }
            }

            return resultList;
        }

        /// <summary>
        /// Splits on runs of punctuation, whitespace and digits and keeps every piece, duplicates
        /// included, leaving Length at zero. "Hello, world 42!" gives "Hello", "world" and an empty
        /// trailing piece, which clear to "hello ", "world " and "".
        /// </summary>
        private static List<Shingle> GetShinglesFromStringFastPrecise(string s)
        {
            var shingles = Regex.Split(s, "[\\p{P}\\s\\d]+");
            List<Shingle> resultList = new List<Shingle>();

            foreach (var item in shingles)
            {
                var clearedText = ClearString(item);

                var shingle = new Shingle()
                {
                    Text = clearedText,
                    OriginalText = item,
                };

                resultList.Add(shingle);
            }

            return resultList;
        }


        /// <summary>
        /// Same grouping as GetShinglesFromString but on page text.
        /// </summary>
        private static List<ResultShingle> GetResultShingles(string s, int shingleLength, string url)
        {
            List<string> tempList = new List<string>();


            List<ResultShingle> resultList = new List<ResultShingle>();
            var words = s.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < words.Length; i++)
            {
                tempList.Add(words[i]);

                var originalText = string.Join(" ", tempList.ToArray()).Trim();
                var clearedText = ClearString(originalText);


                if (originalText.Split(' ').Length >= shingleLength)
                {
                    // Setting the base Hash to the cleared text's hash code gives the same value
                    // Shingle.Hash returns for that Text.
                    var shingle = new ResultShingle() { Hash = clearedText.GetHashCode(), Url = url };

                    var shingleData = resultList.Where(ss => ss.Hash == shingle.Hash).FirstOrDefault();
                    if (shingleData == null)
                    {
                        resultList.Add(shingle);
                    }

                    tempList = new List<string>();
                    i = i - originalText.Split(' ').Length + 1;
                }
            }
            return resultList;
        }

        private static List<ResultShingle> GetResultShinglesFastPrecise(string s, string url)
        {
            var shingles = Regex.Split(s, "[\\p{P}\\s\\d]+");
            List<ResultShingle> resultList = new List<ResultShingle>();

            foreach (var item in shingles)
            {
                var clearedText = ClearString(item);

                var shingle = new ResultShingle() { Hash = clearedText.GetHashCode(), Url = url };
                resultList.Add(shingle);
            }

            return resultList;
        }


        /// <summary>
        /// Length counts the pieces between single spaces, so "a  b" with two spaces counts 3.
        /// </summary>
        private static Shingle GetShingleFromString(string s)
        {
            return new Shingle()
            {
                Text = ClearString(s),
                OriginalText = s,
                Length = s.Split(' ').Length
            };
        }

        private static Shingle GetShingleFromStringFastPrecise(string s)
        {
            string clearedText = ClearString(s);

            var shingle = new Shingle()
            {
                Text = clearedText,
                OriginalText = s
            };

            return shingle;
        }

        /// <summary>
        /// Cuts the list, in order, into batches of at most 300. A batch is also closed after any
        /// shingle whose Hash equals the last shingle's, and this always closes the final batch.
        /// For 650 shingles with distinct hashes the batches hold 300, 300 and 50.
        /// </summary>
        public static List<List<Shingle>> GetFragmentsForQueue(List<Shingle> shingles)
        {
            List<List<Shingle>> result = new List<List<Shingle>>();
            List<Shingle> tempList = new List<Shingle>();

            if (shingles.Count == 0)
            {
                return result;
            }


            var endShingle = shingles[shingles.Count - 1];

            foreach (var item in shingles)
            {
                // A full batch is closed before the shingle is added, so that shingle starts the
                // next batch.
                if (tempList.Count == 300)
                {
                    result.Add(tempList);
                    tempList = new List<Shingle>();
                }
                tempList.Add(item);
                if (item.Hash == endShingle.Hash)
                {
                    result.Add(tempList);
                    tempList = new List<Shingle>();
                }
            }


            return result;
        }

        /// <summary>
        /// Picks a random 10% of the shingles with distinct hashes, or every distinct hash when there
        /// are fewer; 25 shingles give 2.5, which rounds to 2.
        /// </summary>
        public static List<Shingle> GetShinglesForDataLoad(List<Shingle> shingles)
        {
            List<Shingle> result = new List<Shingle>();

            // Convert.ToInt32 rounds a decimal half to even, so 35 shingles give 3.5, which
            // becomes 4. Capping at the distinct hash count lets the loop below finish, and an
            // empty list gives zero picks.
            int needCount = Math.Min(Convert.ToInt32(shingles.Count / 100m * 10m), shingles.Select(item => item.Hash).Distinct().Count());


            while (result.Count < needCount)
            {
                var random = new Random();
                var shingle = shingles[random.Next(shingles.Count)];

                if (!result.Select(item => item.Hash).Contains(shingle.Hash))
                {
                    result.Add(shingle);
                }
            }

            return result;
        }


        /// <summary>
        /// Collapses runs of spaces, then keeps only words longer than two characters, lowercased
        /// and each followed by a space: "The  Cat is on  mats" gives "the cat mats ". Text with no
        /// such word gives an empty string.
        /// </summary>
        private static string ClearString(string s)
        {
            s = Regex.Replace(s, " +", " ").Trim();


            StringBuilder resultString = new StringBuilder();

            foreach (var str in s.Split(' '))
            {
                if (str.Length > 2)
                {
                    resultString.Append(str.ToLower());
                    resultString.Append(' ');
                }
            }

            return resultString.ToString();
        }

        #region Split List


        /// <summary>
        /// Groups consecutive items by index divided by count: 7 items with a count of 3 give
        /// groups of 3, 3 and 1. A count of zero throws DivideByZeroException as soon as the source
        /// has any item.
        /// </summary>
        public static List<List<T>> SplitList<T>(List<T> source, int count)
        {
            return source
                .Select((x, i) => new { Index = i, Value = x })
                .GroupBy(x => x.Index / count)
                .Select(x => x.Select(v => v.Value).ToList())
                .ToList();
        }

        #endregion
    }
}
