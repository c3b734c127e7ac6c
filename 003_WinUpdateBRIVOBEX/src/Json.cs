/*
 * Extension methods that read values out of JSON text parsed with JavaScriptSerializer, which
 * yields Dictionary<string, object> for objects and object[] for arrays. Callers pass a path as
 * params: string items select object members, and in JsonVal int items select array elements.
 * DataTable follows string keys until it reaches an array of objects and turns that array into a
 * table. JsonVal follows the whole path and returns the value it ends on as a string. Both catch
 * every exception and return an empty result instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web.Script.Serialization;

namespace WinUpdate_BRIVOBEX
{
    public static class Json
    {
        //  Function Name: DataTable
        //  Description: Function to get JSON data in the form of DataTable

        public static DataTable DataTable(this string str, params object[] item)
        {
            // A missing key, a step that is not an object, or an empty array throws and lands in
            // the catch below, which gives back an empty table.
            try
            {
                DataTable dt = new DataTable();
                object jsobj = str;

                // Only string items are used; items of any other type are skipped.
                for (int arg = 0; arg < item.Length; arg++)
                {
                    if (item[arg].GetType().ToString().Equals("System.String"))
                    {
                        string msg = item[arg].ToString();
                        JavaScriptSerializer jss = new JavaScriptSerializer();
                        // The first key parses the JSON text; later keys read the object that the
                        // one before returned.
                        object obj = jsobj is string ? jss.DeserializeObject(jsobj.ToString()) : jsobj;
                        Dictionary<string, object> data = (Dictionary<string, object>)obj;
                        jsobj = data[msg];

                        // Columns and rows are built only when the selected value is an array.
                        // Otherwise the walk goes on to the next key, and if no key is left the
                        // table has no columns.
                        if (jsobj.GetType().ToString().Equals("System.Object[]"))
                        {
                            Object[] jsonArray = (Object[])jsobj;
                            // Column names come only from the first element's keys, so members
                            // that appear only in later elements get no column.
                            Dictionary<string, object> dic = (Dictionary<string, object>)jsonArray[0];
                            int dicCount = dic.Count;

                            // Adding Columns To Data Table
                            foreach (string key in dic.Keys)
                            {
                                DataColumn dtColumn = new DataColumn();
                                dtColumn.ColumnName = key;
                                dt.Columns.Add(dtColumn);
                            }

                            // Adding Rows To Data Table
                            for (int i = 0; i < jsonArray.Length; i++)
                            {
                                ArrayList arylstcol = new ArrayList();
                                ArrayList arylstrow = new ArrayList();
                                Dictionary<string, object> dictionary = (Dictionary<string, object>)jsonArray[i];

                                foreach (string key in dictionary.Keys)
                                {
                                    arylstcol.Add(key);
                                }

                                foreach (object Value in dictionary.Values)
                                {
                                    arylstrow.Add(Value);
                                }

                                DataRow dr = dt.NewRow();

                                // Values are paired with keys by position, up to the first
                                // element's key count. For example, with rows
                                // [{"a":1,"b":2},{"a":3}] the second row sets a=3, then its j=1
                                // step throws and is skipped, which leaves b empty.
                                for (int j = 0; j < dicCount; j++)
                                {
                                    try
                                    {
                                        // A key with no matching column, or an element with fewer
                                        // keys than the first, throws here. Only that cell is
                                        // skipped, and the row is still added.
                                        dr[arylstcol[j].ToString()] = arylstrow[j];
                                    }
                                    catch
                                    {
                                    }
                                }
                                dt.Rows.Add(dr);
                            }
                        }
                    }

                }

                return dt;
            }
            catch (Exception)
            {
                return new DataTable();
            }
        }

        /// <summary>
        /// Follows the path through the parsed JSON and returns the value it ends on. For example,
        /// with {"a":[{"b":"x"}]} and the path ("a", 0, "b"), "a" gives an object[]. Index 0 gives
        /// that element serialized back to {"b":"x"}. That text is parsed again for "b", and the
        /// result is x.
        /// </summary>
        public static string JsonVal(this string str, params object[] item)
        {
            try
            {
                object jsobj = str;
                for (int arg = 0; arg < item.Length; arg++)
                {
                    if (item[arg].GetType().ToString().Equals("System.String"))
                    {
                        string msg = item[arg].ToString();
                        // Before any int step the current value is either the input text or a
                        // dictionary reached by an earlier key.
                        if (jsobj.GetType().ToString().Equals("System.Collections.Generic.Dictionary`2[System.String,System.Object]"))
                        {
                            // A dictionary left by an earlier step is read directly, so a nested
                            // object or array stays one for the next key or index.
                            jsobj = ((Dictionary<string, object>)(jsobj))[msg];
                        }
                        else
                        {
                            JavaScriptSerializer jss = new JavaScriptSerializer();
                            object obj = jss.DeserializeObject(jsobj.ToString());
                            Dictionary<string, object> data = (Dictionary<string, object>)obj;
                            jsobj = data[msg];
                        }

                    }
                    else if (item[arg].GetType().ToString().Equals("System.Int32"))
                    {
                        int msg = Convert.ToInt32(item[arg]);
                        // An index is used only when the current value is an array; otherwise the
                        // int item is ignored. The chosen element must be an object, or the cast
                        // throws.
                        if (jsobj.GetType().ToString().Equals("System.Object[]"))
                        {
                            Object[] jsonArray = (Object[])jsobj;
                            Dictionary<string, object> dic = (Dictionary<string, object>)jsonArray[msg];
                            JavaScriptSerializer jss = new JavaScriptSerializer();
                            // The element is turned back into JSON text, so the next string key
                            // takes the parse branch above and not the dictionary branch.
                            jsobj = jss.Serialize(dic);
                        }
                    }
                }
                return jsobj.ToString();
            }
            catch (Exception)
            {
                // Missing keys, out-of-range indexes and failed casts all end here as an empty
                // string.
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the input as a one-element array; the path items are not read.
        /// </summary>
        public static string[] JsonObject(this string str, params object[] item)
        {
            return new string[] { str };
        }
    }
}
