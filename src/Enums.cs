/*
 * Declares the integer-coded enumerations used for results, finger and face status, PIN kinds,
 * requested citizen fields, data sources and authentication methods. Every member has an explicit
 * value, so the numbers stay fixed even if members are reordered.
 */
using System;

namespace MDAS
{

    public enum ResponseType
    {
        SUCCESS = 0,
        FAILURE = 1,
        Exception = 2
    }

    /// <summary>
    /// There is no member 1. The two values match Source.NOCR and Source.CARD, while Source also
    /// has NOCR_PREFERRED at 1.
    /// </summary>
    public enum SourceResponse
    {
        NOCR = 0,
        CARD = 2
    }

    public enum FingerStatus
    {
        NA = 0,
        Blocked = 1,
        Critical = 2,
        Normal = 3
    }

         public enum FingerPrintType
      {
        FingerImage = 0,
        Feature_CC = 1
      }

    public enum AssertionType
    {
        SUCCESS = 0,
        AUTHORIZATION_FAILED = 1,
        REVOCATION_FAILED = 2,
        CREDENTIAL_FAILED = 3
    }

    public enum PINType
    {
        ID_PIN = 0,
        SIGN_PIN = 1,
        NMOC_PIN = 2
    }

    public enum InfoType
    {
        NAME = 0,
        SURNAME = 1,
        NID = 2,
        FATHER_NAME = 3,
        GENDER = 4,
        DATE_OF_BIRTH = 5,
        ISSUED_LOCATION = 6,
        POSTAL_INFO = 7,
        FACE_INFO = 8
    }

    /// <summary>
    /// Members 0 to 8 repeat InfoType's values, and 9 to 13 are SupplementInfo's values plus 9, so
    /// SupplementInfo.REPLICA (2) appears here as REPLICA (11).
    /// </summary>
    public enum ResponseInfoType
    {
        NAME = 0,
        SURNAME = 1,
        NID = 2,
        FATHER_NAME = 3,
        GENDER = 4,
        DATE_OF_BIRTH = 5,
        ISSUED_LOCATION = 6,
        POSTAL_INFO = 7,
        FACE_INFO = 8,
        AFIS_CHECKED = 9,
        IDENTITY_CHANGED = 10,
        REPLICA = 11,
        CARD_ISSUANCE_DATE = 12,
        CARD_EXPIRATION_DATE = 13
    }

    public enum Source
    {
        NOCR = 0,
        NOCR_PREFERRED = 1,
        CARD = 2
    }

    public enum SupplementInfo
    {
        AFIS_CHECKED = 0,
        IDENTITY_CHANGED = 1,
        REPLICA = 2,
        CARD_ISSUANCE_DATE = 3,
        CARD_EXPIRATION_DATE = 4
    }

    /// <summary>
    /// Each FACE variant is its face-free counterpart plus 4: PIN (0) becomes PIN_FACE (4), and
    /// PIN_FP (2) becomes PIN_FP_FACE (6).
    /// </summary>
    public enum AuthenticationMethod
    {
        PIN = 0,
        PIN_PIN = 1,
        PIN_FP = 2,
        PIN_FP_FP = 3,
        PIN_FACE = 4,
        PIN_PIN_FACE = 5,
        PIN_FP_FACE = 6,
        PIN_FP_FP_FACE = 7
    }

    public enum FaceMatchingSeverity
    {
        UNDEFINED = 0,
        LOW = 1,
        MEDIUM = 2,
        HIGH = 3,
        EXTREME = 4
    }
}
