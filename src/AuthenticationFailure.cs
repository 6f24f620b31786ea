namespace MDAS
{
    /// <summary>
    /// 認証失敗時に認証方法のオブジェクトにセットされる値を表現したクラス
    /// </summary>
    public class AuthenticationFailure
    {
        /// <summary>
        /// 個人認証に失敗した場合の許容されるリトライ上限回数
        /// </summary>
        public int retryCount;

        /// <summary>
        /// retryCount stays 0 until assigned, indistinguishable from an explicit zero.
        /// </summary>
        public AuthenticationFailure()
        {
        }
    }
}
