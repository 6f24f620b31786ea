/*
 * Defines the plain data classes passed into and returned from the MDAS class, and the MDAS class
 * itself, which owns three IntPtr handles. The constructor creates the module, takes its client
 * handle, and builds a helper from that client. Each _v1 method with a body forwards its arguments
 * by ref, together with the helper handle, and returns the result object it gets back. The
 * parameterless constructors fill every string with an empty string and every nested object with a
 * fresh instance, so a default-built object holds no null reference. After Dispose() has zeroed
 * the handles, the _v1 methods pass IntPtr.Zero as the helper.
 */
using System;
using System.Runtime.InteropServices;

namespace MDAS
{
    /// <summary>
    /// Returned by authenticate_v1. nonce starts at 0 and resultType at SUCCESS, because neither is
    /// set and both take their type's zero default.
    /// </summary>
    public class AuthenticationResult
    {
        /// <summary>
        /// SignatureResult, ChangePINResult and UnblockPINResult use the same three members with
        /// the same numbers 0 to 2, while InitializeResult and FingerIndexResult stop at
        /// UNSIGNED_EXCEPTION (1).
        /// </summary>
        public enum ResultType
        {
            SUCCESS = 0,
            UNSIGNED_EXCEPTION = 1,
            SIGNED_EXCEPTION = 2,
        }

        public AuthenticationResult()
        {
            id = "";
            mdasId = "";
            spId = "";
            mdasTimestamp = "";
            spTimestamp = "";
            signature = new Signature();
            assertion = new Assertion();
            resultException = new ResultException();
        }

        public string id;
        public string mdasId;
        public ulong nonce;
        public string spId;
        public string mdasTimestamp;
        public string spTimestamp;
        public Signature signature;
        public ResultType resultType;
        public Assertion assertion;
        public ResultException resultException;
    }

    /// <summary>
    /// The parameterless constructor leaves width and height at 0, and neither constructor rejects
    /// negative values.
    /// </summary>
    public class WindowSize
    {
        public int width;
        public int height;

        public WindowSize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public WindowSize() { }
    }

    public class WindowLocation
    {
        public int x;
        public int y;

        public WindowLocation(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public WindowLocation() { }
    }

    /// <summary>
    /// The channels are Int16 and unchecked, so values outside 0 to 255, negatives included, are
    /// stored as given. The parameterless constructor leaves all three at 0.
    /// </summary>
    public class Color
    {
        public Int16 red;
        public Int16 green;
        public Int16 blue;

        public Color(Int16 red, Int16 green, Int16 blue)
        {
            this.red = red;
            this.green = green;
            this.blue = blue;
        }

        public Color() { }
    }

    public class UIOptions
    {
        /// <summary>
        /// Stores the given references as they are, so a null location, color, size or header image
        /// stays null, unlike with the parameterless constructor.
        /// </summary>
        public UIOptions([MarshalAs(UnmanagedType.U1)] bool showPinInputUI,
                         [MarshalAs(UnmanagedType.U1)] bool showFingerPrintUI,
                         [MarshalAs(UnmanagedType.U1)] bool showFaceInputUI,
                         WindowLocation windowLocation,
                         Color backgroundColor,
                         string headerImage,
                         WindowSize windowSize)
        {
            this.showPinInputUI = showPinInputUI;
            this.showFingerPrintUI = showFingerPrintUI;
            this.showFaceInputUI = showFaceInputUI;
            this.windowLocation = windowLocation;
            this.backgroundColor = backgroundColor;
            this.headerImage = headerImage;
            this.windowSize = windowSize;
        }

        /// <summary>
        /// The three show flags keep their default of false, and the nested objects hold only
        /// zeros, so a default instance sets no UI flag, a location of 0,0 and a size of 0 by 0.
        /// </summary>
        public UIOptions()
        {
            windowLocation = new WindowLocation();
            windowSize = new WindowSize();
            backgroundColor = new Color();
            headerImage = "";
        }

        public bool showPinInputUI;
        public bool showFingerPrintUI;
        public bool showFaceInputUI;
        public WindowLocation windowLocation;
        public WindowSize windowSize;
        public Color backgroundColor;
        public string headerImage;
    }

    public class FingerPrint
    {
        /// <summary>
        /// fingerData starts as an empty array rather than null. fingerDataType starts at
        /// FingerImage (0), and every int field starts at 0.
        /// </summary>
        public FingerPrint()
        {
            fingerData = new byte[0];
        }

        public int fingerIndex;
        public FingerPrintType fingerDataType;
        public byte[] fingerData;
        public int imageWidth;
        public int imageHeight;
        public int resolution;
        public int minuteaCount;
    }

    public class FaceData
    {
        /// <summary>
        /// pProbeImgData starts as an empty array, and the three int fields start at 0.
        /// </summary>
        public FaceData()
        {
            pProbeImgData = new byte[0];
        }

        public byte[] pProbeImgData;
        public int nProbeImgWidth;
        public int nProbeImgHeight;
        public int nProbeImgStride;
    }

    public class Credentials
    {
        /// <summary>
        /// Each fingerprint and the face data get their own fresh instance, so filling
        /// fingerPrint_1 never changes fingerPrint_2.
        /// </summary>
        public Credentials()
        {
            pin = "";
            fingerPrint_1 = new FingerPrint();
            fingerPrint_2 = new FingerPrint();
            faceData = new FaceData();
            NMoCPin = "";
        }

        public string pin;
        public FingerPrint fingerPrint_1;
        public FingerPrint fingerPrint_2;
        public FaceData faceData;
        public string NMoCPin;
    }

    public class Scope
    {
        /// <summary>
        /// source is not set, so it starts at Source.NOCR (0). Both requirement lists start empty
        /// and non-null.
        /// </summary>
        public Scope()
        {
            requiredCitizenInfo = new System.Collections.Generic.List<RequestedCitizenInfo>();
            requiredSecSupplementaryInfo = new System.Collections.Generic.List<SupplementInfo>();
        }

        public Source source;
        public System.Collections.Generic.List<RequestedCitizenInfo> requiredCitizenInfo;
        public System.Collections.Generic.List<SupplementInfo> requiredSecSupplementaryInfo;
    }

    /// <summary>
    /// nonce starts at 0 and the strings start empty. The result classes carry the same trio as
    /// spId, nonce and spTimestamp.
    /// </summary>
    public class SPSignature
    {
        public SPSignature()
        {
            SPID = "";
            timestamp = "";
            signature = new Signature();
        }

        public string SPID;
        public UInt64 nonce;
        public string timestamp;
        public Signature signature;
    }

    /// <summary>
    /// Both finger numbers start at 0 and both statuses at FingerStatus.NA (0), with resultCode
    /// empty.
    /// </summary>
    public class FingerIndex
    {
        public FingerIndex()
        {
            resultCode = "";
        }

        public int finger_1;
        public FingerStatus finger_1_status;
        public int finger_2;
        public FingerStatus finger_2_status;
        public string resultCode;
    }

    public class DeviceInfo
    {
        /// <summary>
        /// Stores the names as given, null included, whereas the parameterless constructor uses
        /// empty strings.
        /// </summary>
        public DeviceInfo(string cardReaderName,
                          string fingerScannerName,
                          string cameraName)
        {
            this.cardReaderName = cardReaderName;
            this.fingerScannerName = fingerScannerName;
            this.cameraName = cameraName;
        }

        public DeviceInfo()
        {
            cardReaderName = "";
            fingerScannerName = "";
            cameraName = "";
        }
        public string cardReaderName;
        public string fingerScannerName;
        public string cameraName;
    }

    /// <summary>
    /// With the parameterless constructor, both check flags start false.
    /// </summary>
    public class TypeOfSignature
    {
        public TypeOfSignature()
        {
        }
        public bool revocationCheck;
        public bool authorizationCheck;
    }

    public class SignatureException
    {
        public SignatureException()
        {
            message = "";
            code = "";
        }

        public string message;
        public string code;
    }

    /// <summary>
    /// All eight fields are strings that start empty, so none of them is null on a default
    /// instance.
    /// </summary>
    public class SignedData
    {
        public SignedData()
        {
            signatureAlgorithm = "";
            hashAlgorithm = "";
            CitizenSignCertificate = "";
            CitizenCACertificate = "";
            revocationData = "";
            signatureValue = "";
            algorithmVersion = "";
            DomainParameters = "";
        }

        public string signatureAlgorithm;
        public string hashAlgorithm;
        public string CitizenSignCertificate;
        public string CitizenCACertificate;
        public string revocationData;
        public string signatureValue;
        public string algorithmVersion;
        public string DomainParameters;
    }

    /// <summary>
    /// Has the same fields as AuthenticationResult, except that signedData takes the place of
    /// assertion.
    /// </summary>
    public class SignatureResult
    {
        public enum ResultType
        {
            SUCCESS = 0,
            UNSIGNED_EXCEPTION = 1,
            SIGNED_EXCEPTION = 2,
        }

        public SignatureResult()
        {
            resultException = new ResultException();
            id = "";
            mdasId = "";
            spId = "";
            spTimestamp = "";
            mdasTimestamp = "";
            signature = new Signature();
            signedData = new SignedData();
        }

        public ResultType resultType;
        public ResultException resultException;
        public string id;
        public string mdasId;
        public UInt64 nonce;
        public string spId;
        public string mdasTimestamp;
        public string spTimestamp;
        public Signature signature;
        public SignedData signedData;
    }
    /// <summary>
    /// Has the same fields as SignatureResult without signedData. UnblockPINResult below has the
    /// identical layout.
    /// </summary>
    public class ChangePINResult
    {
        public enum ResultType
        {
            SUCCESS = 0,
            UNSIGNED_EXCEPTION = 1,
            SIGNED_EXCEPTION = 2,
        }

        public ChangePINResult()
        {
            resultException = new ResultException();
            id = "";
            mdasId = "";
            spId = "";
            spTimestamp = "";
            mdasTimestamp = "";
            signature = new Signature();
        }

        public ResultType resultType;
        public ResultException resultException;
        public string id;
        public string mdasId;
        public UInt64 nonce;
        public string spId;
        public string mdasTimestamp;
        public string spTimestamp;
        public Signature signature;
    }

    public class UnblockPINResult
    {
        public enum ResultType
        {
            SUCCESS = 0,
            UNSIGNED_EXCEPTION = 1,
            SIGNED_EXCEPTION = 2,
        }

        public UnblockPINResult()
        {
            resultException = new ResultException();
            id = "";
            mdasId = "";
            spId = "";
            spTimestamp = "";
            mdasTimestamp = "";
            signature = new Signature();
        }

        public ResultType resultType;
        public ResultException resultException;
        public string id;
        public string mdasId;
        public UInt64 nonce;
        public string spId;
        public string mdasTimestamp;
        public string spTimestamp;
        public Signature signature;
    }

    public class InitializeResult
    {
        public enum ResultType
        {
            SUCCESS = 0,
            UNSIGNED_EXCEPTION = 1,
        }

        public InitializeResult()
        {
            resultException = new ResultException();
        }

        public ResultType resultType;
        public ResultException resultException;
    }

    /// <summary>
    /// Carries the same finger numbers and statuses as FingerIndex, but holds resultType and
    /// resultException in place of resultCode.
    /// </summary>
    public class FingerIndexResult
    {
        public enum ResultType
        {
            SUCCESS = 0,
            UNSIGNED_EXCEPTION = 1,
        }

        public FingerIndexResult()
        {
            resultException = new ResultException();
        }

        public ResultType resultType;
        public int finger_1;
        public FingerStatus finger_1_status;
        public int finger_2;
        public FingerStatus finger_2_status;
        public ResultException resultException;
    }

    public partial class MDAS : IDisposable
    {
        /// <summary>
        /// Handle from CreateMDAS. It is passed to MDAS_get_MDIS_Client, ReleaseMDAS and
        /// DeleteMDAS, and never to the _v1 operations.
        /// </summary>
        private IntPtr Module;
        /// <summary>
        /// Handle from CreateHelper. Every _v1 method with a body passes this handle, not Module.
        /// </summary>
        private IntPtr mdisHelper;
        /// <summary>
        /// Handle taken from Module. It is used only to build the helper and in ReleaseMDAS, and it
        /// is zeroed together with Module.
        /// </summary>
        private IntPtr mdis_client_sdk;

        public MDAS()
        {
            // The three steps must run in this order, because the client handle comes from Module
            // and the helper comes from the client.
            Module = CreateMDAS();
            mdis_client_sdk = MDAS_get_MDIS_Client(Module);

            mdisHelper = CreateHelper(mdis_client_sdk);
        }

        /// <summary>
        /// Only the disposing branch releases anything, so a call with false does nothing.
        /// ReleaseMDAS receives the module and client handles while both are still non-zero, before
        /// DeleteMDAS runs.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
              if (Module != IntPtr.Zero) { ReleaseMDAS(Module, mdis_client_sdk); }

              // The module is deleted before the helper, although the helper was built from the
              // module's client. Each handle is zeroed once deleted, so a second Dispose frees nothing.
              if (Module != IntPtr.Zero) { DeleteMDAS(Module); Module = IntPtr.Zero; mdis_client_sdk = IntPtr.Zero; }
              if (mdisHelper != IntPtr.Zero) { DeleteHelper(mdisHelper); mdisHelper = IntPtr.Zero; }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        public InitializeResult initialize_v1(DeviceInfo deviceInfo,
                                              string serverAddress, 
                                              UIOptions uiOption)
        {
            // The arguments go by ref to this method's own parameter copies. If the call replaces
            // an object or string, the caller's variable keeps its old value, but changes the call
            // makes to fields of the passed objects are visible to the caller.
            return Initialize(mdisHelper, ref deviceInfo, ref serverAddress, ref uiOption);
        }

        public AuthenticationResult authenticate_v1(LevelOfAssurance LOA,
                                                    Credentials credentials,
                                                    Scope scope,
                                                    SPSignature signature)
        {
            // Returns the result of Authenticate without inspecting resultType, so callers must
            // check resultType and resultException themselves.
            return Authenticate(mdisHelper, ref LOA, ref credentials, ref scope, ref signature);
        }

        public FingerIndexResult getMocFingerIndex_v1()
        {
            // Only the helper handle is passed; no credentials or SP signature go with it.
            return getMOCFingerIndex(mdisHelper);
        }

        public SignatureResult sign_v1(string toBeSignedData,
                                              Credentials credentials,
                                              TypeOfSignature typeOfSignature,
                                              SPSignature signature)
        {
            // toBeSignedData is a string passed by ref to a local copy, so any replacement Sign
            // makes stays in this method and the caller's string is unchanged.
            return Sign(mdisHelper, ref toBeSignedData, ref credentials, ref typeOfSignature, ref signature);
        }

        public ChangePINResult changePin_v1(PINType pinType, string OldPin, string NewPin, SPSignature signature)
        {
            // pinType is passed by value, while both PIN strings and the signature are passed by
            // ref.
            return ChangePIN(mdisHelper, pinType, ref OldPin, ref NewPin, ref signature);
        }

        public UnblockPINResult unblockPin_v1(PINType pinType, Credentials credentials, SPSignature signature)
        {
            // Unlike changePin_v1, the PIN material arrives in a Credentials object, whose pin and
            // NMoCPin default to empty strings.
            return UnblockPIN(mdisHelper, pinType, ref credentials, ref signature);
        }

        public void finalize_v1()
        {
        }
    }
}
