/*
 * Loads a text file's lines, keeping the raw text and a whitespace-normalized copy with the same
 * indexes. It offers lookups for matching those lines against lines from elsewhere: bounded
 * forward searches for an exact line, optionally confirmed by the lines after it, an edit
 * distance, and a length-and-substring closeness test. Every member except the two similarity
 * methods reads the arrays the constructor fills, so construction must succeed first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;


namespace MyGridRows
{
    class VirtualFile
    {
        public string fileName;
        /// <summary>
        /// One slot per line; every slot is zero after construction.
        /// </summary>
        public int[] diffInfo;
        /// <summary>
        /// Normalized copy of lines0, chosen by ignoreSelect, with the same index for each line;
        /// all searches compare against this array.
        /// </summary>
        public string[] lines;
        /// <summary>
        /// Raw file lines, unchanged.
        /// </summary>
        public string[] lines0;
        public string currentLine;
        /// <summary>
        /// Last character of each normalized line, or '\0' when that line is empty.
        /// </summary>
        private char[] chars;


        /// <summary>
        /// ignoreSelect must be 0 to 3. Any other value leaves lines[i] null, and the length check below then
        /// throws. If the read fails, lines stays null and every later member that uses it throws.
        /// </summary>
        public VirtualFile(string path, int ignoreSelect)
        {
            fileName = path;

            try
            {
                lines0 = System.IO.File.ReadAllLines(path);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
                return;
            }
            lines = new string[lines0.Length];

            diffInfo = new int[lines.Length];
            chars = new char[lines.Length];

            for (int i = 0; i < lines0.Length; i++)
            {

               
                // Example for "  a   b ": 0 keeps it as is, 1 gives "a   b", 2 gives "ab", 3 gives
                // "a b". Case 3 splits only on spaces, so tabs survive inside and at the ends.
                if (ignoreSelect==0)
                {
                    lines[i] = lines0[i];
                }
                else if (ignoreSelect==1)
                {
                    lines[i] = lines0[i].Trim();
                }
                else if (ignoreSelect == 2)
                {
                    lines[i] = lines0[i].Replace(" ", "").Trim();

                }
                else if (ignoreSelect == 3)
                {
                    lines[i] =string.Join(" ", lines0[i].Split(" ".ToCharArray(),StringSplitOptions.RemoveEmptyEntries));

                }


                if (lines[i].Length > 0)
                {
                    chars[i] = lines[i][lines[i].Length - 1];
                }
                else
                {
                    chars[i] = '\0';
                }
            }



        }


        /// <summary>
        /// -1 until the setter runs.
        /// </summary>
        int currentLineNo = -1;

        
        private int CurrentLineNo
        {
            get
            {
                return currentLineNo;
            }
            // An out-of-range value throws on lines[value] before currentLineNo changes, so the
            // two fields stay consistent.
            set
            {
                currentLine = lines[value];

                currentLineNo = value;
            }
        }

        /// <summary>
        /// Past the end returns null rather than throwing, which lets callers probe i+1 or i+2
        /// freely; a negative index still throws.
        /// </summary>
        public string getLine(int index)
        {
            if (index < lines.Length)
            {
                return lines[index];
            }
            return null;
        }

        /// <summary>
        /// Only the upper bound is checked; negative values report true.
        /// </summary>
        public bool indexOk(int loc)
        {
            if (loc >= lines.Length)
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Returns the first index in the window [startLineNo, startLineNo+lengthLimit), clipped to
        /// the file, whose normalized line equals comeLine, or -1. Example: start 10, limit 5 and
        /// 12 lines checks only 10 and 11.
        /// </summary>
        public int lookNextSameLine(int startLineNo, int lengthLimit, string comeLine)
        {
            for (int i = startLineNo; i < Math.Min(startLineNo + lengthLimit, lines.Length); i++)
            {
                if (getLine(i) == comeLine)
                {
                    return i;
                }

                
            }

            return -1;
        }



        public int lookNextSameLine(int startLineNo, int lengthLimit, string comeLine, string comeLine2)
        {
            // The bound stops one line early so that i+1 always exists.
            for (int i = startLineNo; i < Math.Min(startLineNo + lengthLimit, lines.Length) - 1; i++)
            {
                if (getLine(i) == comeLine && getLine(i+1) == comeLine2)
                {
                    return i;
                }


            }

            return -1;
        }

        public int lookNextSameLine(int startLineNo, int lengthLimit, string comeLine, string comeLine2, string comeLine3)
        {
            // With the same bound, i+2 can reach lines.Length; getLine then returns null, so a
            // match at the second-to-last line needs comeLine3 to be null.
            for (int i = startLineNo; i < Math.Min(startLineNo + lengthLimit, lines.Length) - 1; i++)
            {
                if (getLine(i) == comeLine && getLine(i + 1) == comeLine2 && getLine(i + 2) == comeLine3)
                {
                    return i;
                }
                

            }

            return -1;
        }







        /// <summary>
        /// Short lines are common, so they must be confirmed by their followers sooner. The ref
        /// flags report whether the second- and third-line checks were skipped at the returned
        /// index. On -1 they hold the values from the last index tried, or stay unchanged if the
        /// window is empty. A null comeLine throws at Trim.
        /// </summary>
        public int lookNextSameLineAll(int startLineNo, int lengthLimit, string comeLine, string comeLine2, string comeLine3,ref bool notUseLine2,ref bool notUseLine3)
        {
            int line2Limit;
            int line3Limit;


            if (comeLine.Trim().Length < 3)
            {
                line2Limit = 0;
                line3Limit = 20;
            }
            else if (comeLine.Trim().Length < 5)
            {
                line2Limit = 15;
                line3Limit = 70;
            }
            else if (comeLine.Trim().Length < 15)
            {
                line2Limit = 50;
                line3Limit = 200;
            }
            else if (comeLine.Trim().Length < 25)
            {
                line2Limit = 150;
                line3Limit = 1000;
            }
            else
            {
                line2Limit = 1000;
                line3Limit = 6000;
            }



            

            // Example: comeLine trims to 10 characters, so the limits are 50 and 200. A match at
            // start+30 is accepted alone, at start+120 it also needs comeLine2 next, and at
            // start+250 it needs both followers.
            for (int i = startLineNo; i < Math.Min(startLineNo + lengthLimit, lines.Length); i++)
            {

                notUseLine2 = (i < startLineNo + line2Limit);
                notUseLine3 = (i < startLineNo + line3Limit);
                if (getLine(i) == comeLine)
                {
                    if (notUseLine2 || getLine(i + 1) == comeLine2)
                    {
                        if (notUseLine3 || getLine(i + 2) == comeLine3)
                        {
                            return i;
                        }
                    }
                }


            }

            return -1;
        }

        /// <summary>
        /// Returns the Damerau–Levenshtein edit distance (insertions, deletions, substitutions and
        /// adjacent transpositions) as a count, not a ratio. Example: "ab" and "ba" give 1, and
        /// "abc" and "" give 3.
        /// </summary>
        public float getSimilarity(string source, string target)
        {
            int n = source.Length;
            int m = target.Length;

            // 初始化矩阵d
            int[,] d = new int[n + 2, m + 2];      //矩阵d是用于保存字串1、2的相似度的,比如d[i, j]用于保存str1的1 ---  i 与 str2的 1 --- j 的相似度
            int MaxValue = n + m;
            // Row 0 and column 0 hold MaxValue as sentinels, so the transposition term below can
            // never win when k or l is still 0.
            d[0, 0] = MaxValue;
            for (int i = 0; i <= n; i++)
            {
                d[i + 1, 1] = i;    //初始化第一列为0, 1, ... 到 str1.length，这里也可以为0到n,由于只是虚拟下边标多1 （这里为i+1,j+0,在下边标为1处添加值，） ，所以下边表现的是0到n
                d[i + 1, 0] = MaxValue;  //设置d[i+1,0]的值为最大值
            }
            for (int j = 0; j <= m; j++)
            {
                d[1, j + 1] = j;   //初始化第一行为0,  1, ...到 str2.lenth， 这里也可以为0到m,由于只是虚拟下边标多1 （这里i+0,j+1,在下边标为1处添加值，） ，所以下边表现的是0到m
                d[0, j + 1] = MaxValue;   //设置d[0，j+1]的值为最大值
            }
            SortedDictionary<char, int> da = new SortedDictionary<char, int>();


            char Sourchar;
            int DB, i1, j1, k, l;  //DB用于保存每列的没有查到的字母个数, i1, j1是循环的标志
            // Every character of both strings must be a key before the main loop, or the lookup of
            // da in it throws KeyNotFoundException.
            string bothStrings = source + target;
            for (int i = 0; i < bothStrings.Length; i++)
            {
                Sourchar = bothStrings[i];

                if (!da.ContainsKey(Sourchar))
                {
                    da.Add(Sourchar, 0);
                }
            }
            for (i1 = 1; i1 <= n; i1++)  //循环d矩阵（除去 最上边和最左边），进行循环赋值
            {
                DB = 0;
                for ( j1 = 1; j1 <= m; j1++)
                {
                    // k is the last source row holding this target character, or 0 if none so far.
                    k = da[target[j1 - 1]];
                    // l is the last column in this row where target matched source[i1-1].
                    l = DB;
                    if (source[i1 - 1] == target[j1 - 1])
                    {
                        d[i1 + 1, j1 + 1] = d[i1, j1];
                        DB = j1;
                    }
                    else
                    {
                        d[i1 + 1, j1 + 1] = Math.Min(d[i1, j1], Math.Min(d[i1 + 1, j1], d[i1, j1 + 1])) + 1;
                    }
                    // Cost of transposing back to d[k,l]: the characters deleted between k and i1,
                    // one swap, and the characters inserted between l and j1.
                    d[i1 + 1, j1 + 1] = Math.Min(d[i1 + 1, j1 + 1], d[k, l] + (i1 - k - 1) + 1 + (j1 - l - 1));

                }
                // Updated only after the row, so the lookups in this row still see earlier rows.
                da[source[i1 - 1]] = i1;
            }
            return d[n + 1, m + 1];
        }



        /// <summary>
        /// True when the shorter string occurs inside the longer one, provided their lengths are
        /// not too far apart.
        /// </summary>
        public bool getSimilarity2(string source, string target)
        {
            string longer;
            string shorter;
            float sourceLength = source.Length;
            float targetLength = target.Length;

            // The ratio exceeds 0.5 once the longer string is more than three times the shorter:
            // lengths 10 and 3 give 7/13 and are rejected, while 9 and 3 give exactly 0.5 and
            // continue. Two empty strings give NaN, which fails the test, so they reach Contains
            // and return true.
            if ((Math.Abs(sourceLength - targetLength) / (sourceLength + targetLength) > 0.5))
            {
                return false;
            }

            // When the lengths are equal, source counts as longer, so the test becomes plain
            // equality.
            if (sourceLength - targetLength >= 0)
            {
                longer = source;
                shorter = target;
            }
            else
            {
                longer = target;
                shorter = source;
            }

            if (longer.Contains(shorter))
            {
                return true;
            }
            return false;
        }








    }
}
