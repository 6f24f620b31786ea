/*
 * Holds the settings that override the level of assurance: which authentication method to use,
 * whether a real-time revocation check runs, an authorization-check flag and the face-matching
 * strictness.
 */
using System;

namespace MDAS
{
    /**
     * 本人確認水準（LOA）オーバーライドオブジェクト
     */
    public class LevelOfAssurance
    {
        /**
         * 個人認証方法
         */
        public AuthenticationMethod authenticationMethod;

        /**
         * リアルタイム署名検証の有無
         */
        public Boolean revocationCheck;

        public Boolean authorizationCheck;

        public FaceMatchingSeverity faceMatchingSeverity;

        /// <summary>
        /// The four arguments are stored as passed, with no checks.
        /// </summary>
        public LevelOfAssurance(AuthenticationMethod authenticationMethod, Boolean revocationCheck, Boolean authorizationCheck, FaceMatchingSeverity faceMatchingSeverity)
        {
            this.authenticationMethod = authenticationMethod;
            this.revocationCheck = revocationCheck;
            this.authorizationCheck = authorizationCheck;
            this.faceMatchingSeverity = faceMatchingSeverity;
        }
        
        /// <summary>
        /// Leaves every field at its default, so both flags are false and the other two fields hold
        /// their types' default values.
        /// </summary>
        public LevelOfAssurance() { }
    }
}
