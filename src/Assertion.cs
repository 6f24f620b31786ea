/*
 * Bundles a level-of-assurance override with the list of supplied personal-information items, so
 * both travel together as one object.
 */
using System.Collections.Generic;

namespace MDAS
{
    public class Assertion
    {
        /// <summary>
        /// 本人確認水準（LOA）オーバーライドオブジェクト
        /// </summary>
        public LevelOfAssurance loa;

        /// <summary>
        /// 提供された個人情報の配列
        /// </summary>
        public List<ResponseInfo> responseInfos;


        /// <summary>
        /// Both references are stored as given, so a null argument stays null and the caller's list
        /// is shared rather than copied.
        /// </summary>
        public Assertion(LevelOfAssurance loa, List<ResponseInfo> responseInfos)
        {
            this.loa = loa;
            this.responseInfos = responseInfos;
        }
        /// <summary>
        /// Starts both fields as new empty objects, so items can be added without a null check.
        /// </summary>
        public Assertion()
        {
            this.loa = new LevelOfAssurance();
            this.responseInfos = new List<ResponseInfo>();
        }
    }
}
