using System;

namespace MDAS
{
    /**
     * 処理エラー終了時に値がセットされるオブジェクト
     */
    public class ResultException
    {
        /// <summary>
        /// エラーカテゴリ
        /// </summary>
        public String category;

        /// <summary>
        /// エラー原因
        /// </summary>
        public String cause;

        /// <summary>
        /// エラーが発生したフィールド名
        /// </summary>
        public String field;

        /// <summary>
        /// リトライ回数の上限
        /// </summary>
        public int retry;

        /// <summary>
        /// Not an Exception subclass, so it is never thrown; the three strings start empty and
        /// retry stays 0 until assigned.
        /// </summary>
        public ResultException()
        {
            this.cause = "";
            this.category = "";
            this.field = "";
        }
    }
}
