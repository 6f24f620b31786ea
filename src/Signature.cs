/*
 * Groups, as strings, the parameters needed to verify a signature: the signature and hash
 * algorithms, the algorithm version, the intermediate CA certificate, the end-entity certificate,
 * the signature value and the algorithm's domain parameters. One constructor takes all seven in
 * field order. The other sets each field to an empty string, so no field starts null.
 */
using System;

namespace MDAS
{
    /**
     * 署名検証オブジェクト
     *
     * 署名検証に必要なパラメータを単一のオブジェクトにまとめたもの。
     */
    public class Signature
    {
        /**
         * 署名アルゴリズム
         */
        public String signatureAlgorithm;
        
        /**
         * ハッシュアルゴリズム
         */
        public String hashAlgorithm;

        /**
         * 署名アルゴリズムバージョン
         */
        public String algorithmVersion;

        /**
         * 署名検証に用いる中間CA証明書
         */
        public String CACertificate;

        /**
         * 利用者証明用電子証明書の値を入力する
         */
        public String endCertificate;
        
        /**
         * 署名値
         */
        public String signatureValue;

        /**
         * 署名に用いたアルゴリズムのドメインパラメータの値
         */
        public String DomainParameters;

        /// <summary>
        /// The arguments are stored without checks, so null or empty strings pass straight through.
        /// All seven parameters are String, so a swapped pair of arguments still compiles; keep the
        /// argument order matched to the field order.
        /// </summary>
        public Signature(String signatureAlgorithm, String hashAlgorithm, String algorithmVersion, String CACertificate, String endCertificate, String signatureValue, String DomainParameters)
        {
            this.signatureAlgorithm = signatureAlgorithm;
            this.hashAlgorithm = hashAlgorithm;
            this.algorithmVersion = algorithmVersion;
            this.CACertificate = CACertificate;
            this.endCertificate = endCertificate;
            this.signatureValue = signatureValue;
            this.DomainParameters = DomainParameters;
        }
        /// <summary>
        /// Empty strings instead of null let callers use string methods on fields that were never
        /// set.
        /// </summary>
        public Signature()
        {
            this.signatureAlgorithm = "";
            this.hashAlgorithm = "";
            this.algorithmVersion = "";
            this.CACertificate = "";
            this.endCertificate = "";
            this.signatureValue = "";
            this.DomainParameters = "";
        }
    }
}
