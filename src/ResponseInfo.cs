/*
 * Holds one supplied item of personal information: its type, its string value and the source it
 * came from.
 */
using System;

namespace MDAS
{
    public class ResponseInfo
    {
        /// <summary>
        /// 提供された個人情報の種類
        /// </summary>
        public ResponseInfoType infoType;

        /// <summary>
        /// 提供された個人情報の値
        /// </summary>
        public String value;

        /// <summary>
        /// 出力元
        /// </summary>
        public SourceResponse source;

        /// <summary>
        /// The arguments are stored as given, so a null value stays null here.
        /// </summary>
        public ResponseInfo(ResponseInfoType infoType, String value, SourceResponse source)
        {

            this.infoType = infoType;
            this.source = source;
            this.value = value;
        }
        /// <summary>
        /// Only value gets a default, an empty string; infoType and source keep their types'
        /// defaults.
        /// </summary>
        public ResponseInfo()
        {
            this.value = "";
        }
    }
}
