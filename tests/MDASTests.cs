/*
 * Exercises each MDAS service end to end through the native library, with card.json in the test
 * output directory given as the card reader. Most tests open a session through Open, which
 * initializes against that file with server address mdas.test, then check one service's result
 * fields; the names, PINs and finger indexes asserted are those of that card. A change made by one
 * call, such as a new or blocked PIN, is seen by later calls on the same MDAS, which several tests
 * rely on.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace MDAS.Tests
{
    /// <summary>
    /// Each job through new MDAS() and the stand-in native SDK, with the card in stubs/card.json.
    /// </summary>
    public class MDASTests
    {
        /// <summary>
        /// The initialize result goes out through an out parameter so tests needing only the
        /// session can discard it; the caller owns the returned MDAS and disposes it.
        /// </summary>
        private static MDAS Open(out InitializeResult result)
        {
            MDAS mdas = new MDAS();
            DeviceInfo deviceInfo = new DeviceInfo(Path.Combine(AppContext.BaseDirectory, "card.json"), "scanner", "camera");
            result = mdas.initialize_v1(deviceInfo, "mdas.test", new UIOptions());
            return mdas;
        }

        private static AuthenticationResult AuthenticateWithPin(MDAS mdas, string pin)
        {
            Credentials credentials = new Credentials();
            credentials.pin = pin;
            // Only the PIN varies between calls; level of assurance, scope and signature stay at
            // their defaults.
            return mdas.authenticate_v1(new LevelOfAssurance(), credentials, new Scope(), new SPSignature());
        }

        private static FingerPrint Finger(int index)
        {
            FingerPrint finger = new FingerPrint();
            finger.fingerIndex = index;
            // The tests vary only the index, 2 or 7, the two finger indexes GetMocFingerIndex
            // reports; the data bytes are the same for every finger.
            finger.fingerData = new byte[] { 1, 2, 3 };
            return finger;
        }

        [Fact]
        public void Initialize()
        {
            using (MDAS mdas = Open(out InitializeResult result))
            {
                Assert.Equal(InitializeResult.ResultType.SUCCESS, result.resultType);
                // A successful result still carries a resultException, with an empty cause.
                Assert.Equal("", result.resultException.cause);

                // Disposed here and again by using: the second call must not free the handles again.
                mdas.Dispose();
            }
        }

        [Fact]
        public void AuthenticateWithPinAndFingerGivesRequestedInfo()
        {
            using (MDAS mdas = Open(out _))
            {
                LevelOfAssurance loa = new LevelOfAssurance(AuthenticationMethod.PIN_FP, false, false, FaceMatchingSeverity.LOW);
                Credentials credentials = new Credentials();
                credentials.pin = "1234";
                credentials.fingerPrint_1 = Finger(2);
                Scope scope = new Scope();
                scope.source = Source.CARD;
                scope.requiredCitizenInfo.Add(new RequestedCitizenInfo(InfoType.NID, true));
                scope.requiredCitizenInfo.Add(new RequestedCitizenInfo(InfoType.NAME, false));
                scope.requiredSecSupplementaryInfo.Add(SupplementInfo.CARD_EXPIRATION_DATE);
                SPSignature signature = new SPSignature();
                signature.SPID = "sp-7";
                // 9007199254740993 is 2^53 + 1, which a double cannot hold exactly, so the
                // comparison with the UL value fails if the nonce loses precision on its way
                // through JSON and back.
                signature.nonce = 9007199254740993;
                signature.timestamp = "2026-12-13T10:00:00Z";

                AuthenticationResult result = mdas.authenticate_v1(loa, credentials, scope, signature);

                Assert.Equal(AuthenticationResult.ResultType.SUCCESS, result.resultType);
                Assert.Equal(AuthenticationMethod.PIN_FP, result.assertion.loa.authenticationMethod);
                // The infos come back in request order, citizen info before supplementary info,
                // each from CARD as the scope asked.
                Assert.Equal(new[] { "NID 0012345678 CARD", "NAME Sara CARD", "CARD_EXPIRATION_DATE 2031-03-01 CARD" },
                             result.assertion.responseInfos.Select(i => i.infoType + " " + i.value + " " + i.source));
                // spId, nonce and timestamp echo the SPSignature sent, and mdasId equals the
                // server address given in Open.
                Assert.Equal(("sp-7", 9007199254740993UL, "2026-12-13T10:00:00Z", "mdas.test"),
                             (result.spId, result.nonce, result.spTimestamp, result.mdasId));
            }
        }

        [Fact]
        public void GetMocFingerIndex()
        {
            using (MDAS mdas = Open(out _))
            {
                FingerIndexResult result = mdas.getMocFingerIndex_v1();

                Assert.Equal(FingerIndexResult.ResultType.SUCCESS, result.resultType);
                Assert.Equal((2, FingerStatus.Normal, 7, FingerStatus.Critical),
                             (result.finger_1, result.finger_1_status, result.finger_2, result.finger_2_status));
            }
        }

        [Fact]
        public void SignGivesSha256OfTheData()
        {
            using (MDAS mdas = Open(out _))
            {
                // Non-ASCII text checks that the data reaches the native side as UTF-8: the
                // expected value is the lowercase hex SHA-256 of its UTF-8 bytes.
                string data = "پرداخت 100 ریال";
                Credentials credentials = new Credentials();
                credentials.pin = "567890";

                SignatureResult result = mdas.sign_v1(data, credentials, new TypeOfSignature(), new SPSignature());

                Assert.Equal(SignatureResult.ResultType.SUCCESS, result.resultType);
                Assert.Equal("SHA-256", result.signedData.hashAlgorithm);
                Assert.Equal(Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(data))), result.signedData.signatureValue);
            }
        }

        [Fact]
        public void ChangedPinReplacesTheOldOne()
        {
            using (MDAS mdas = Open(out _))
            {
                ChangePINResult result = mdas.changePin_v1(PINType.ID_PIN, "1234", "2468", new SPSignature());

                Assert.Equal(ChangePINResult.ResultType.SUCCESS, result.resultType);
                Assert.Equal(AuthenticationResult.ResultType.SUCCESS, AuthenticateWithPin(mdas, "2468").resultType);
                // A wrong PIN gives SIGNED_EXCEPTION, unlike the UNSIGNED_EXCEPTION that the last
                // test gets from an uninitialized or misconfigured session.
                Assert.Equal(AuthenticationResult.ResultType.SIGNED_EXCEPTION, AuthenticateWithPin(mdas, "1234").resultType);
            }
        }

        [Fact]
        public void UnblockWithFingerAfterTriesRunOut()
        {
            using (MDAS mdas = Open(out _))
            {
                // A right PIN gives the tries back; three wrong ones in a row block it.
                Assert.Equal(new[] { 2, 1, 0, 2, 1, 0 },
                             new[] { "0", "0", "1234", "0", "0", "0" }.Select(pin => AuthenticateWithPin(mdas, pin).resultException.retry));
                Assert.Equal("blocked", AuthenticateWithPin(mdas, "1234").resultException.cause);

                Credentials credentials = new Credentials();
                // Unblocking with finger 7 sets the ID PIN to the one given here, 1357, which the
                // next authentication accepts.
                credentials.pin = "1357";
                credentials.fingerPrint_1 = Finger(7);
                UnblockPINResult result = mdas.unblockPin_v1(PINType.ID_PIN, credentials, new SPSignature());

                Assert.Equal(UnblockPINResult.ResultType.SUCCESS, result.resultType);
                Assert.Equal(AuthenticationResult.ResultType.SUCCESS, AuthenticateWithPin(mdas, "1357").resultType);
            }
        }

        [Fact]
        public void RefusesMissingReaderAndServiceBeforeInitialize()
        {
            // Built without Open, so the first call finds the session uninitialized.
            using (MDAS mdas = new MDAS())
            {
                FingerIndexResult before = mdas.getMocFingerIndex_v1();
                Assert.Equal((FingerIndexResult.ResultType.UNSIGNED_EXCEPTION, "not initialized"), (before.resultType, before.resultException.cause));

                InitializeResult result = mdas.initialize_v1(new DeviceInfo("no-such-card.json", "", ""), "mdas.test", new UIOptions());
                // A card file that does not exist is reported against the field cardReaderName,
                // the DeviceInfo slot it was passed in.
                Assert.Equal((InitializeResult.ResultType.UNSIGNED_EXCEPTION, "cardReaderName"), (result.resultType, result.resultException.field));
            }
        }
    }
}
