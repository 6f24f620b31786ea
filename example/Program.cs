/*
 * Drives one MDAS session from the command line, with the five arguments read by position from
 * args[0] to args[4]. It initializes with the card file and server address, reads the card's two
 * finger indexes, authenticates with the ID PIN, then signs the text with the signing PIN,
 * printing each call's result type. A failed step does not stop the run: its ResultException is
 * printed through Print and the next call still goes ahead on the same instance, which the using
 * block disposes at the end.
 */
using System;

namespace MDAS.Example
{
    /// <summary>
    /// Uses the library as a caller would:
    /// dotnet run --project example -- &lt;card file&gt; &lt;server address&gt; &lt;ID PIN&gt; &lt;SIGN PIN&gt; &lt;text to sign&gt;
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            using (MDAS mdas = new MDAS())
            {
                // The card file goes in DeviceInfo's first slot; the other two device names are
                // left empty.
                InitializeResult init = mdas.initialize_v1(new DeviceInfo(args[0], "", ""), args[1], new UIOptions());
                Console.WriteLine("initialize_v1: " + init.resultType);
                if (init.resultType != InitializeResult.ResultType.SUCCESS) { Print(init.resultException); }

                FingerIndexResult fingers = mdas.getMocFingerIndex_v1();
                Console.WriteLine("getMocFingerIndex_v1: " + fingers.resultType);
                if (fingers.resultType == FingerIndexResult.ResultType.SUCCESS)
                {
                    Console.WriteLine("  finger " + fingers.finger_1 + " " + fingers.finger_1_status);
                    Console.WriteLine("  finger " + fingers.finger_2 + " " + fingers.finger_2_status);
                }
                else { Print(fingers.resultException); }

                Credentials credentials = new Credentials();
                credentials.pin = args[2];
                // Authentication asks for name, surname and NID as citizen info and the card's
                // expiration date as supplementary info, each coming back as one ResponseInfo.
                Scope scope = new Scope();
                scope.requiredCitizenInfo.Add(new RequestedCitizenInfo(InfoType.NAME, true));
                scope.requiredCitizenInfo.Add(new RequestedCitizenInfo(InfoType.SURNAME, true));
                scope.requiredCitizenInfo.Add(new RequestedCitizenInfo(InfoType.NID, true));
                scope.requiredSecSupplementaryInfo.Add(SupplementInfo.CARD_EXPIRATION_DATE);
                LevelOfAssurance loa = new LevelOfAssurance(AuthenticationMethod.PIN, false, false, FaceMatchingSeverity.UNDEFINED);
                AuthenticationResult auth = mdas.authenticate_v1(loa, credentials, scope, new SPSignature());
                Console.WriteLine("authenticate_v1: " + auth.resultType);
                if (auth.resultType == AuthenticationResult.ResultType.SUCCESS)
                {
                    foreach (ResponseInfo info in auth.assertion.responseInfos)
                    {
                        Console.WriteLine("  " + info.infoType + ": " + info.value + " (" + info.source + ")");
                    }
                }
                else { Print(auth.resultException); }

                // The same Credentials object is reused, its PIN swapped from the ID PIN to the
                // signing PIN before sign_v1.
                credentials.pin = args[3];
                SignatureResult sign = mdas.sign_v1(args[4], credentials, new TypeOfSignature(), new SPSignature());
                Console.WriteLine("sign_v1: " + sign.resultType);
                if (sign.resultType == SignatureResult.ResultType.SUCCESS) { Console.WriteLine("  signature: " + sign.signedData.signatureValue); }
                else { Print(sign.resultException); }
            }
        }

        private static void Print(ResultException e)
        {
            Console.WriteLine("  exception: category " + e.category + ", cause " + e.cause + ", field " + e.field + ", retry " + e.retry);
        }
    }
}
