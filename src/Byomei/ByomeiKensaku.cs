/*
 * Splits a disease name into a base name plus modifiers by repeated lookups in the byomei
 * database. GetByomei first tries the whole text as a disease name. Failing that, it loads every
 * modifier row once and calls FindHeadTailIndex repeatedly; each call strips one modifier found at
 * the start or end of the text and retries the rest as a disease name. Stripped modifiers build up
 * in the two lists. On the first disease-name hit, FindIndex copies the base codes and up to three
 * modifiers from each list into the shared ByomeiInfo and builds the combined name. The lists and
 * the result are instance state that GetByomei resets, so an instance handles one lookup at a
 * time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using SysKobo.Stdlib;
using SysKobo.DBService;

namespace MedicalUse.Byomei
{
    public class ByomeiKensaku
    {
        /// <summary>
        /// Result of the current lookup: GetByomei replaces it, FindHeadTailIndex sets Doubt on it,
        /// and FindIndex fills its codes and names.
        /// </summary>
        private ByomeiInfo bi;

        /// <summary>
        /// Stripped modifiers with position class below 10 go here and those at 10 or above go to
        /// headItems. The list is chosen by that class, not by whether the text matched at its
        /// start or its end.
        /// </summary>
        List<ByomeiItem> tailItems = new List<ByomeiItem>();
        List<ByomeiItem> headItems = new List<ByomeiItem>();

        /// <summary>
        /// Returns bi even when no base name is found, in which case only Doubt may be set. An
        /// empty string from FindHeadTailIndex means a base was found or no text is left, so the
        /// loops stop there.
        /// </summary>
        public ByomeiInfo GetByomei(object sender, string strByomei1, string strByomei2)
        {
            bi = new ByomeiInfo();
            tailItems.Clear();
            headItems.Clear();
            // A hit on the whole text needs no modifier data, so the modifier query is skipped.
            if (FindIndex(sender, strByomei1)) return bi;

            // With bAll, every modifier comes back in one table sorted by ByomeiOrderBy, and that
            // table is reused for each stripping step.
            DataSet ds = GetMdfyData(sender, true);
            if (ds == null) return bi;

            // Each pass strips at most one modifier, so the two loops allow eight in all. When no
            // modifier matches, the same text comes back and later passes repeat the same search.
            for (int i = 0; i < 4; i++)
            {
                strByomei1 = FindHeadTailIndex(sender, strByomei1, ds.Tables[0]);
                if (strByomei1 == string.Empty)
                    return bi;
            }

            for (int i =0; i< 4; i++)
            {
                strByomei1 = FindHeadTailIndex(sender, strByomei1, ds.Tables[0]);
                if (strByomei1 == string.Empty)
                    return bi;
            }
            return bi;
        }

        /// <summary>
        /// The ByomeiKensaku setting picks the sort. 1 sorts by position first and 2 by management
        /// number first. Any other value puts the longest kana first. FindHeadTailIndex takes the
        /// first row that matches, so this order decides which modifier is stripped.
        /// </summary>
        public string ByomeiOrderBy()
        {
            // The setting defaults to "0", which keeps the default order.
            int byomeiKensaku = Tool.atoi(Tool.GetAppSettings("ByomeiKensaku", "0", false));
            // Adding 0 makes the database compare the position class as a number, so 10 sorts
            // after 9 rather than right after 1. The exchange code is the last tie-breaker in
            // every order.
            string orderBy = " order by length( m.修飾語表記カナ ) desc, m.修飾語管理番号, ( m.接続位置区分 + 0 ),  i.対応用語コード ";
            switch (byomeiKensaku)
            {
                case 1: orderBy = " order by ( m.接続位置区分 + 0 ), length( m.修飾語表記カナ ) desc, m.修飾語管理番号,  i.対応用語コード "; break;
                case 2: orderBy = " order by m.修飾語管理番号, length( m.修飾語表記カナ ) desc, ( m.接続位置区分 + 0 ),  i.対応用語コード "; break;
                default: break;
            }
            return orderBy;
        }

        /// <summary>
        /// Shows the error and returns null if the service cannot be reached. With bAll the result
        /// holds one table of all modifiers. Otherwise two queries are sent, split at position
        /// class 10, the same split FindHeadTailIndex uses for tails and heads.
        /// </summary>
        public DataSet GetMdfyData(object sender, bool bAll = false)
        {
            Form f = sender as Form;

            using (websqlcmd cmd = dbsvex.SetDataServer(sender, "byomei", ""))
            {
                if (dbsvex.IsServiceError(cmd))
                {
                    errinfo.MsgShow(f, cmd);
                    return null;
                }

                string[] sql = new string[2];
                if (cmd.DBType == DBparam.DBT.SQLite)
                {
                    if (bAll)
                    {
                        sql[0] = " select * from index i ";
                        // Change class '1' is filtered in the join condition, and index rows left
                        // without a live modifier are dropped.
                        sql[0] += " left join mdfy m on   m.修飾語交換用コード = i.対応用語コード and m.変更区分 != '1' ";
                        sql[0] += " where i.病名修飾語区分 = '2' ";
                        sql[0] += " and   i.かな漢字区分 = '1' ";
                        sql[0] += " and   m.修飾語交換用コード is not null ";
                        sql[0] += ByomeiOrderBy();
                    }
                    else
                    {
                        sql[0] = " select * from index i ";
                        sql[0] += " left join mdfy m on   m.修飾語交換用コード = i.対応用語コード and m.変更区分 != '1' ";
                        sql[0] += " where i.病名修飾語区分 = '2' ";
                        sql[0] += " and   i.かな漢字区分 = '1' ";
                        // A row that found no modifier has a null class, and a comparison with
                        // null is not true, so such rows are dropped here too.
                        sql[0] += " and  ( m.接続位置区分 + 0 ) < 10 ";
                        sql[0] += ByomeiOrderBy();

                        sql[1] = " select * from index i ";
                        sql[1] += " left join mdfy m on   m.修飾語交換用コード = i.対応用語コード and m.変更区分 != '1' ";
                        sql[1] += " where i.病名修飾語区分 = '2' ";
                        sql[1] += " and   i.かな漢字区分 = '1' ";
                        sql[1] += " and  ( m.接続位置区分 + 0 ) >= 10 ";
                        sql[1] += ByomeiOrderBy();
                    }
                }
                else
                {
                    // Same queries as the SQLite branch, with the table names in brackets.
                    if (bAll)
                    {
                        sql[0] = " select * from [index] i ";
                        sql[0] += " left join [mdfy] m on   m.修飾語交換用コード = i.対応用語コード and m.変更区分 != '1' ";
                        sql[0] += " where i.病名修飾語区分 = '2' ";
                        sql[0] += " and   i.かな漢字区分 = '1' ";
                        sql[0] += " and   m.修飾語交換用コード is not null ";
                        sql[0] += ByomeiOrderBy();
                    }
                    else
                    {
                        sql[0] = " select * from [index] i ";
                        sql[0] += " left join [mdfy] m on   m.修飾語交換用コード = i.対応用語コード and m.変更区分 != '1' ";
                        sql[0] += " where i.病名修飾語区分 = '2' ";
                        sql[0] += " and   i.かな漢字区分 = '1' ";
                        sql[0] += " and  ( m.接続位置区分 + 0 ) < 10 ";
                        sql[0] += ByomeiOrderBy();

                        sql[1] = " select * from [index] i ";
                        sql[1] += " left join [mdfy] m on   m.修飾語交換用コード = i.対応用語コード and m.変更区分 != '1' ";
                        sql[1] += " where i.病名修飾語区分 = '2' ";
                        sql[1] += " and   i.かな漢字区分 = '1' ";
                        sql[1] += " and  ( m.接続位置区分 + 0 ) >= 10 ";
                        sql[1] += ByomeiOrderBy();
                    }
                }
                DataSet ds = cmd.fill(sql);

                // A failure while running the queries also gives null.
                if (dbsvex.IsServiceError(cmd))
                {
                    errinfo.MsgShow(f, cmd);
                    return null;
                }

                return ds;
            }
        }

        /// <summary>
        /// Removes one modifier from strByomei and returns the rest, or returns strByomei unchanged
        /// if no row matches. It returns an empty string when nothing is left or when FindIndex
        /// finds the rest as a disease name. Rows are tried in ByomeiOrderBy order, and the first
        /// usable match wins.
        /// </summary>
        private string FindHeadTailIndex(object sender, string strByomei, DataTable table)
        {
            string searchByomei = strByomei;
            string headTail = strByomei;
            string str = string.Empty;
            int ichi;
            int n;

            foreach (DataRow dr in table.Rows)
            {
                str = dr["索引用語"].ToString();
                ichi = Tool.atoi(dr["接続位置区分"].ToString());

                // A match at the start takes priority; otherwise the last occurrence is used so a
                // suffix can be found. Example: in ABCDEF, EF gives n = 4, and 4 + 2 = 6 is the
                // end, so it is kept, while CD gives n = 2, which is neither start nor end, so it
                // is skipped.
                n = searchByomei.StartsWith(str) ? 0 : searchByomei.LastIndexOf(str);
                if (n < 0) continue;
                if (n + str.Length != searchByomei.Length && n != 0) continue;

                Console.WriteLine("Keys : {0} {1} {2} ", ichi, str, searchByomei);
                headTail = searchByomei.Remove(n, str.Length);
                // An empty index term matches at 0 and removes nothing, so it is skipped here.
                if (searchByomei == headTail) continue;

                // Position class 1 sets Doubt on the result.
                if (ichi == 1) bi.Doubt = true;

                if (ichi < 10)
                {
                    tailItems.Add(new ByomeiItem()
                    {
                        ichi = ichi,
                        code = dr["レセ電算修飾語コード"].ToString(),
                        name = dr["修飾語表記"].ToString(),
                    });
                }
                else
                {
                    headItems.Add(new ByomeiItem()
                    {
                        ichi = ichi,
                        code = dr["レセ電算修飾語コード"].ToString(),
                        name = dr["修飾語表記"].ToString(),
                    });
                }

                // Text made only of modifiers leaves no base, so the search ends without disease
                // codes.
                if (headTail == string.Empty) return string.Empty;

                if (FindIndex(sender, headTail)) return string.Empty;
                searchByomei = headTail;
                // Only one modifier is stripped per call; the caller calls again with the shorter
                // text.
                break;
            }

            return headTail;
        }

        /// <summary>
        /// Fills one table of disease rows joined to nmain, leaving out change class 1 and code
        /// 0000. Rows are ordered by 採択区分, so FindIndex takes the row that sorts first.
        /// </summary>
        public DataSet GetMainData(object sender, string strByomei)
        {
            Form f = sender as Form;

            using (websqlcmd cmd = dbsvex.SetDataServer(sender, "byomei", ""))
            {
                if (dbsvex.IsServiceError(cmd))
                {
                    errinfo.MsgShow(f, cmd);
                    return null;
                }

                string[] sql = new string[1];
                if (cmd.DBType == DBparam.DBT.SQLite)
                {
                    sql[0] = " select * from index i ";
                    sql[0] += " left join nmain m on   m.病名交換用コード = i.対応用語コード and m.変更区分 != '1' ";
                    sql[0] += " where   i.病名修飾語区分 = '1' ";

                    // With empty input no name filter is added and every disease row is returned;
                    // FindIndex never passes empty text.
                    if (Tool.IsNoEmpty(strByomei))
                    {
                        // Doubling single quotes keeps the text inside the SQL literal, so O'X
                        // becomes O''X. Only the input is wrapped in upper(), not the stored
                        // columns.
                        string esc = strByomei.Replace("'", "''");
                        sql[0] += " and (  i.索引用語 = upper('" + esc + "')  ";
                        sql[0] += "  or    m.病名表記 = upper('" + esc + "')  ";
                        sql[0] += "  or    m.傷病名省略名称 = upper('" + esc + "') ";
                        sql[0] += "  ) ";
                    }

                    sql[0] += " and   i.かな漢字区分 = '1' ";
                    sql[0] += " and   i.対応用語コード <> '0000' ";
                    sql[0] += " and   m.病名交換用コード is not null ";
                    sql[0] += " order by m.採択区分 ";
                }
                else
                {
                    // Same query as the SQLite branch, with the table names in brackets.
                    sql[0] = " select * from [index] i ";
                    sql[0] += " left join [nmain] m on   m.病名交換用コード = i.対応用語コード and m.変更区分 != '1' ";
                    sql[0] += " where   i.病名修飾語区分 = '1' ";

                    if (Tool.IsNoEmpty(strByomei))
                    {
                        string esc = strByomei.Replace("'", "''");
                        sql[0] += " and (  i.索引用語 = upper('" + esc + "')  ";
                        sql[0] += "  or    m.病名表記 = upper('" + esc + "')  ";
                        sql[0] += "  or    m.傷病名省略名称 = upper('" + esc + "') ";
                        sql[0] += "  ) ";
                    }

                    sql[0] += " and   i.かな漢字区分 = '1' ";
                    sql[0] += " and   i.対応用語コード <> '0000' ";
                    sql[0] += " and   m.病名交換用コード is not null ";
                    sql[0] += " order by m.採択区分 ";
                }

                DataSet ds = cmd.fill(sql);

                if (dbsvex.IsServiceError(cmd))
                {
                    errinfo.MsgShow(f, cmd);
                    return null;
                }

                return ds;
            }
        }

        /// <summary>
        /// Returns false for empty text or no hit and leaves bi untouched. On a hit it takes the
        /// first row, copies its codes and name into bi, places the collected modifiers into the
        /// head and tail slots, and builds the combined name.
        /// </summary>
        private bool FindIndex(object sender, string strByomei)
        {
            if (!Tool.IsNoEmpty(strByomei)) return false;
            DataSet ds = GetMainData(sender, strByomei);
            if (ds == null || ds.Tables[0].Rows.Count < 1) return false;

            DataRow dr = ds.Tables[0].Rows[0];
            bi.cd = dr["レセ電算コード"].ToString();
            bi.icd = dr["ＩＣＤ１０‐２０１３"].ToString();
            bi.name = dr["病名表記"].ToString();

            // Tails go in ascending position class and heads in descending class, so head1 holds
            // the highest class and tail1 the lowest. Each side has only three slots, and any
            // further modifiers are not placed.
            var tailOrder = tailItems.OrderBy(a => a.ichi);
            var headOrder = headItems.OrderBy(a => 0 - a.ichi);

            foreach (ByomeiItem item in tailOrder)
            {
                if (string.IsNullOrEmpty(bi.tail1))
                {
                    bi.tail1 = item.code;
                    bi.tail1n = item.name;
                }
                else if (string.IsNullOrEmpty(bi.tail2))
                {
                    bi.tail2 = item.code;
                    bi.tail2n = item.name;
                }
                else if (string.IsNullOrEmpty(bi.tail3))
                {
                    bi.tail3 = item.code;
                    bi.tail3n = item.name;
                }
            }

            foreach (ByomeiItem item in headOrder)
            {
                if (string.IsNullOrEmpty(bi.head1))
                {
                    bi.head1 = item.code;
                    bi.head1n = item.name;
                }
                else if (string.IsNullOrEmpty(bi.head2))
                {
                    bi.head2 = item.code;
                    bi.head2n = item.name;
                }
                else if (string.IsNullOrEmpty(bi.head3))
                {
                    bi.head3 = item.code;
                    bi.head3n = item.name;
                }
            }

            // The order is heads 1 to 3, then the base, then tails 3 to 1, so head1 starts the
            // name and tail1 ends it. Example: tails at positions 2 and 5 give base + pos5 + pos2.
            bi.name1 = bi.head1n + bi.head2n + bi.head3n + bi.name + bi.tail3n + bi.tail2n + bi.tail1n;
            bi.name2 = bi.head1n + bi.head2n + bi.head3n + bi.name + bi.tail3n + bi.tail2n + bi.tail1n;

            return true;
        }
    }
}
