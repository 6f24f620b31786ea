/*
 * Binds the native mdas_sdk library and turns each MDAS service into one Execute call. The handle
 * functions form a chain: CreateMDAS gives a module, MDAS_get_MDIS_Client a client from that
 * module and CreateHelper a helper from that client, and the Release and Delete calls take those
 * same handles back. Every service wrapper packs its arguments into an anonymous object, whose
 * member names become the JSON keys, and hands it with the service name to Call, which serializes
 * the request and deserializes the native answer into the matching result type.
 */
using System;
using System.Runtime.InteropServices;
using System.Text.Json;

namespace MDAS
{
    /// <summary>
    /// The native side of MDAS: the handle calls of the native MDAS SDK, and the six services, each sent
    /// to the SDK's Execute as one JSON object named by its parameters.
    /// </summary>
    public partial class MDAS
    {
        [DllImport("mdas_sdk")]
        private static extern IntPtr CreateMDAS();

        [DllImport("mdas_sdk")]
        private static extern IntPtr MDAS_get_MDIS_Client(IntPtr module);

        [DllImport("mdas_sdk")]
        private static extern IntPtr CreateHelper(IntPtr client);

        [DllImport("mdas_sdk")]
        private static extern void ReleaseMDAS(IntPtr module, IntPtr client);

        [DllImport("mdas_sdk")]
        private static extern void DeleteMDAS(IntPtr module);

        [DllImport("mdas_sdk")]
        private static extern void DeleteHelper(IntPtr helper);

        /// <summary>
        /// Answers a UTF-8 JSON text that the helper owns until its next call.
        /// </summary>
        [DllImport("mdas_sdk")]
        private static extern IntPtr Execute(IntPtr helper,
                                             [MarshalAs(UnmanagedType.LPUTF8Str)] string service,
                                             [MarshalAs(UnmanagedType.LPUTF8Str)] string request);

        /// <summary>
        /// IncludeFields makes the serializer read and write public fields as well as properties,
        /// both for the request objects and for the result types filled from the answer.
        /// </summary>
        private static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { IncludeFields = true };

        private static T Call<T>(IntPtr helper, string service, object request)
        {
            IntPtr answer = Execute(helper, service, JsonSerializer.Serialize(request, jsonOptions));
            // PtrToStringUTF8 copies the text into a managed string before any later call on the
            // helper can replace it; the pointer itself is not freed here, since the helper owns
            // it.
            return JsonSerializer.Deserialize<T>(Marshal.PtrToStringUTF8(answer), jsonOptions);
        }

        private static InitializeResult Initialize(IntPtr helper, ref DeviceInfo deviceInfo, ref string serverAddress, ref UIOptions uiOption)
        {
            // The ref parameters are only read; whatever the native side answers comes back in the
            // returned result, not through them.
            return Call<InitializeResult>(helper, "Initialize", new { deviceInfo, serverAddress, uiOption });
        }

        private static AuthenticationResult Authenticate(IntPtr helper, ref LevelOfAssurance LOA, ref Credentials credentials, ref Scope scope, ref SPSignature signature)
        {
            return Call<AuthenticationResult>(helper, "Authenticate", new { LOA, credentials, scope, signature });
        }

        private static FingerIndexResult getMOCFingerIndex(IntPtr helper)
        {
            // An empty anonymous object is sent, so the request text is {}.
            return Call<FingerIndexResult>(helper, "getMOCFingerIndex", new { });
        }

        private static SignatureResult Sign(IntPtr helper, ref string toBeSignedData, ref Credentials credentials, ref TypeOfSignature typeOfSignature, ref SPSignature signature)
        {
            return Call<SignatureResult>(helper, "Sign", new { toBeSignedData, credentials, typeOfSignature, signature });
        }

        private static ChangePINResult ChangePIN(IntPtr helper, PINType pinType, ref string OldPin, ref string NewPin, ref SPSignature signature)
        {
            return Call<ChangePINResult>(helper, "ChangePIN", new { pinType, OldPin, NewPin, signature });
        }

        private static UnblockPINResult UnblockPIN(IntPtr helper, PINType pinType, ref Credentials credentials, ref SPSignature signature)
        {
            return Call<UnblockPINResult>(helper, "UnblockPIN", new { pinType, credentials, signature });
        }
    }
}
