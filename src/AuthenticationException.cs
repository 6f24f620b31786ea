using System;

namespace MDAS
{
    /// <summary>
    /// 認証関係のエラーが起こったとき，オブジェクトにセットされる値を表現したクラス
    /// </summary>
    public class AuthenticationException
    {
        /// <summary>
        /// エラーメッセージ
        /// </summary>
        public String message;

        /// <summary>
        /// エラーコード
        /// </summary>
        public String code;

        /// <summary>
        /// Does not derive from System.Exception, so it cannot be thrown; both strings start empty
        /// rather than null.
        /// </summary>
        public AuthenticationException()
        {
            this.message = "";
            this.code = "";
        }
    }
}
