/*
 * Parses JSON text by string splitting rather than by building a tree. A CommonJsonModel keeps
 * only its raw text and, on each query, re-splits it into top-level pieces and wraps each piece in
 * a new model. CommonJsonModelAnalyzer supplies the helpers: _GetCollection breaks an object or
 * array body at top-level commas, and _GetKey and _GetValue split a "key":value piece at its
 * colons. A model is classed by its first non-blank character as an object, an array or otherwise
 * a value, which is also how key/value pieces are classed. Keyed lookups take the first piece
 * whose key matches and then re-parse its value.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Zenbenex.Json
{
    public class CommonJsonModelAnalyzer
    {
        /// <summary>
        /// Gets the key.such as {'key':value}
        /// </summary>
        /// <returns>The key.</returns>
        /// <param name="rawjson">format "key:value".like: 'key':value</param>
        protected string _GetKey(string rawjson)
        {
            if (string.IsNullOrEmpty(rawjson))
            {
                return rawjson;
            }

            rawjson = rawjson.Trim();
            string[] arr = rawjson.Split(new char[] { ':' });
            // Without a colon the trimmed text is returned, so a bare piece acts as its own key.
            if (arr.Length < 2)
            {
                return rawjson;
            }
            // Only double quotes are removed, so a key in single quotes keeps them; "id": 5 gives
            // id.
            return arr[0].Replace("\"", string.Empty).Trim();
        }

        /// <summary>
        /// Gets the value,such as {'key':value}.
        /// </summary>
        /// <returns>The value.</returns>
        /// <param name="rawjson">format "key:value".like: 'key':value</param>
        protected string _GetValue(string rawjson)
        {
            if (string.IsNullOrEmpty(rawjson))
            {
                return rawjson;
            }

            rawjson = rawjson.Trim();
            // Empty pieces are dropped before the parts after the first are rejoined with colons.
            // For example, "t":"12:30" splits into "t", "12 and 30" and rejoins as "12:30".
            string[] arr = rawjson.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
            if (arr.Length < 2)
            {
                return rawjson;
            }
            StringBuilder sb = new StringBuilder();
            for (int i = 1; i < arr.Length; i++)
            {
                sb.Append(arr[i]);
                sb.Append(":");
            }
            if (sb.Length > 0)
            {
                sb.Remove(sb.Length - 1, 1);
            }
            string value = sb.ToString();
            // With a space after the colon, as in "a": "b", the joined value begins with a space
            // and a quote. This check removes the space, the next removes the opening quote and
            // the last removes the closing quote, which gives b. Any other leading whitespace is
            // kept.
            if (value.StartsWith(" \""))
            {
                value = value.Substring(1);
            }
            if (value.StartsWith("\""))
            {
                value = value.Substring(1);
            }
            if (value.EndsWith("\""))
            {
                value = value.Substring(0, value.Length - 1);
            }
            return value;
        }

        /// <summary>
        /// Gets the collection.
        /// example :{'key':value}.
        /// </summary>
        /// <returns>The collection.</returns>
        /// <param name="rawjson">.</param>
        protected List<string> _GetCollection(string rawjson)
        {
            List<string> list = new List<string>();

            if (string.IsNullOrEmpty(rawjson))
            {
                return list;
            }
            rawjson = rawjson.Trim();
            StringBuilder sb = new StringBuilder();
            int flagBody = -1;
            int flagCollection = -1;
            // The first and last characters, the outer braces or brackets, are skipped. Both depth
            // counters start at -1, so a comma splits only at the top level: {"a":1,"b":[1,2]}
            // yields "a":1 and "b":[1,2]. Pieces are not trimmed, so a space after a comma stays
            // at the start of the next piece.
            for (int i = 0; i < rawjson.Length; i++)
            {
                if (i == 0)
                {
                    continue;
                }

                if (i == rawjson.Length - 1)
                {
                    continue;
                }

                char temp = rawjson[i];
                if (temp == '{')
                {
                    flagBody++;
                }
                if (temp == '}')
                {
                    flagBody--;
                }
                if (temp == '[')
                {
                    flagCollection++;
                }
                if (temp == ']')
                {
                    flagCollection--;
                }

                if (temp == ',' && flagBody == -1 && flagCollection == -1)
                {
                    list.Add(sb.ToString());
                    sb = new StringBuilder();
                }
                else
                {
                    sb.Append(temp);
                }
            }

            // Adds the last piece, which has no comma after it; {} gives an empty list because its
            // only two characters are skipped.
            if (sb.Length > 0)
            {
                list.Add(sb.ToString());
            }

            return list;
        }
    }

    public class CommonJsonModel : CommonJsonModelAnalyzer
    {
        private string rawjson;

        private bool isValue = false;

        private bool isModel = false;

        private bool isCollection = false;

        internal CommonJsonModel(string rawjson)
        {
            // The text is stored before trimming, so Rawjson returns it exactly as given, and only
            // the classification below uses the trimmed copy. Null or empty text throws.
            this.rawjson = rawjson;

            if (string.IsNullOrEmpty(rawjson))
            {
                throw new Exception("missing rawjson");
            }

            rawjson = rawjson.Trim();

            // A key/value piece such as "a":{...} starts with a quote and is classed as a value.
            // Keyed queries therefore re-parse its Value to learn the nested type.
            if (rawjson.StartsWith("{"))
            {
                isModel = true;
            }
            else if (rawjson.StartsWith("["))
            {
                isCollection = true;
            }
            else
            {
                isValue = true;
            }
        }

        public string Rawjson
        {
            get { return rawjson; }
        }

        public bool IsValue()
        {
            return isValue;
        }

        public bool IsValue(string key)
        {
            // Only objects answer keyed queries. When a key appears more than once, the first
            // matching piece decides the result.
            if (!isModel)
            {
                return false;
            }

            if (string.IsNullOrEmpty(key))
            {
                return false;
            }

            foreach (string subjson in _GetCollection(rawjson))
            {
                CommonJsonModel model = new CommonJsonModel(subjson);
                if (!model.IsValue())
                {
                    continue;
                }

                if (model.Key == key)
                {
                    // An empty value, as in "a":"", counts as a value here, while IsModel and
                    // IsCollection report false for it.
                    if (string.IsNullOrEmpty(model.Value))
                    {
                        return true;
                    }
                    CommonJsonModel submodel = new CommonJsonModel(model.Value);
                    return submodel.IsValue();
                }
            }

            return false;
        }

        public bool IsModel()
        {
            return isModel;
        }

        public bool IsModel(string key)
        {
            if (!isModel)
            {
                return false;
            }

            if (string.IsNullOrEmpty(key))
            {
                return false;
            }

            foreach (string subjson in _GetCollection(rawjson))
            {
                CommonJsonModel model = new CommonJsonModel(subjson);
                if (!model.IsValue())
                {
                    continue;
                }

                if (model.Key == key)
                {
                    if (string.IsNullOrEmpty(model.Value))
                    {
                        return false;
                    }
                    CommonJsonModel submodel = new CommonJsonModel(model.Value);
                    return submodel.IsModel();
                }
            }

            return false;
        }

        public bool IsCollection()
        {
            return isCollection;
        }

        public bool IsCollection(string key)
        {
            if (!isModel)
            {
                return false;
            }

            if (string.IsNullOrEmpty(key))
            {
                return false;
            }

            foreach (string subjson in _GetCollection(rawjson))
            {
                CommonJsonModel model = new CommonJsonModel(subjson);
                if (!model.IsValue())
                {
                    continue;
                }

                if (model.Key == key)
                {
                    if (string.IsNullOrEmpty(model.Value))
                    {
                        return false;
                    }
                    CommonJsonModel submodel = new CommonJsonModel(model.Value);
                    return submodel.IsCollection();
                }
            }

            return false;
        }

        /// <summary>
        /// 当模型是对象，返回拥有的key
        /// </summary>
        /// <returns></returns>
        public List<string> GetKeys()
        {
            if (!isModel)
            {
                return null;
            }

            List<string> list = new List<string>();

            foreach (string subjson in _GetCollection(rawjson))
            {
                // Within an object every piece is a key/value pair. A piece that is itself an
                // object or array has no Key and is skipped.
                string key = new CommonJsonModel(subjson).Key;

                if (!string.IsNullOrEmpty(key))
                {
                    list.Add(key);
                }
            }

            return list;
        }

        /// <summary>
        /// 当模型是对象，key对应是值，则返回key对应的值
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string GetValue(string key)
        {
            if (!isModel)
            {
                return null;
            }

            if (string.IsNullOrEmpty(key))
            {
                return null;
            }

            foreach (string subjson in _GetCollection(rawjson))
            {
                CommonJsonModel model = new CommonJsonModel(subjson);
                if (!model.IsValue())
                {
                    continue;
                }

                if (model.Key == key)
                {
                    // Returns the value text with its surrounding quotes removed. For a nested
                    // object or array it is that raw text: {"x":{"y":1}} gives {"y":1} for key x.
                    return model.Value;
                }
            }

            return null;
        }

        /// <summary>
        /// 模型是对象，key对应是对象，返回key对应的对象
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public CommonJsonModel GetModel(string key)
        {
            if (!isModel)
            {
                return null;
            }

            if (string.IsNullOrEmpty(key))
            {
                return null;
            }

            foreach (string subjson in _GetCollection(rawjson))
            {
                CommonJsonModel model = new CommonJsonModel(subjson);
                if (!model.IsValue())
                {
                    continue;
                }

                if (model.Key == key)
                {
                    if (string.IsNullOrEmpty(model.Value))
                    {
                        return null;
                    }
                    CommonJsonModel submodel = new CommonJsonModel(model.Value);
                    // Null is returned when the key is missing, when its value is empty, or when
                    // the value is not an object.
                    if (!submodel.IsModel())
                    {
                        return null;
                    }
                    return submodel;
                }
            }

            return null;
        }

        /// <summary>
        /// 模型是对象，key对应是集合，返回集合
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public CommonJsonModel GetCollection(string key)
        {
            if (!isModel)
            {
                return null;
            }

            if (string.IsNullOrEmpty(key))
            {
                return null;
            }

            foreach (string subjson in _GetCollection(rawjson))
            {
                CommonJsonModel model = new CommonJsonModel(subjson);
                if (!model.IsValue())
                {
                    continue;
                }

                if (model.Key == key)
                {
                    if (string.IsNullOrEmpty(model.Value))
                    {
                        return null;
                    }
                    CommonJsonModel submodel = new CommonJsonModel(model.Value);
                    // As in GetModel, but the value must be an array, e.g. "list":[1,2] returns a
                    // model for [1,2].
                    if (!submodel.IsCollection())
                    {
                        return null;
                    }
                    return submodel;
                }
            }

            return null;
        }

        /// <summary>
        /// 模型是集合，返回自身
        /// </summary>
        /// <returns></returns>
        public List<CommonJsonModel> GetCollection()
        {
            List<CommonJsonModel> list = new List<CommonJsonModel>();

            // Works for both objects and arrays: an array yields one model per element, an object
            // one value model per key/value pair, and a plain value an empty list.
            if (IsValue())
            {
                return list;
            }

            foreach (string subjson in _GetCollection(rawjson))
            {
                list.Add(new CommonJsonModel(subjson));
            }

            return list;
        }

        /// <summary>
        /// 当模型是值对象，返回key
        /// </summary>
        private string Key
        {
            get
            {
                // Objects and arrays have no key.
                if (IsValue())
                {
                    return _GetKey(rawjson);
                }

                return null;
            }
        }

        /// <summary>
        /// 当模型是值对象，返回value
        /// </summary>
        private string Value
        {
            get
            {
                if (!IsValue())
                {
                    return null;
                }

                return _GetValue(rawjson);
            }
        }
    }
}
