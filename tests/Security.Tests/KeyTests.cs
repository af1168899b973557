using System;
using System.Security.Cryptography;
using Renrivan.Licensing;
using Renrivan.Licensing.SharePoint;
using Xunit;

namespace Security.Tests
{
    public class KeyTests
    {
        [Fact]
        public void LicenseKeyTextFormRoundTrips()
        {
            LicenseKey key = LicenseKey.NewKey();
            string text = key.ToString();

            Assert.Matches("^([A-KMNP-Z2-9]{5}-){5}[A-KMNP-Z2-9]{5}$", text);
            Assert.Equal(key, LicenseKey.Parse(text));
            Assert.Equal("ABCDE-FGHIJ-KMNPQ-RSTUV-WXYZ2-34567", LicenseKey.Parse("ABCDE-FGHIJ-KMNPQ-RSTUV-WXYZ2-34567").ToString());
        }

        [Theory]
        [InlineData("abcde-FGHIJ-KMNPQ-RSTUV-WXYZ2-34567")]
        [InlineData("ABCDE-FGHIJ-KMNPQ-RSTUV-WXYZ2")]
        [InlineData("ABCDE-FGHIJ-KMNPQ-RSTUV-WXYZ2-3456")]
        public void LicenseKeyParseRejectsMalformedKeys(string value)
        {
            Assert.Throws<ArgumentException>(() => LicenseKey.Parse(value));
        }

        [Fact]
        public void ActivationKeyTextFormRoundTripsAndRejectsNonHex()
        {
            ActivationKey key = ActivationKey.Parse("FF:0A:00");

            Assert.Equal("FF:0A:00", key.ToString());
            Assert.Equal(key, ActivationKey.Parse(key.ToString()));
            Assert.Throws<FormatException>(() => ActivationKey.Parse("FF::0A"));
            Assert.Throws<OverflowException>(() => ActivationKey.Parse("100"));
            Assert.Throws<ArgumentNullException>(() => ActivationKey.Parse(""));
        }

        [Fact]
        public void SignedActivationVerifiesOnlyWithItsTextAndKeyPair()
        {
            ActivationData data = Data(ActivationScope.EntireFarm);

            using (ActivationMasterKey masterKey = new ActivationMasterKey())
            using (ActivationMasterKey otherKey = new ActivationMasterKey())
            using (ActivationManager signer = new ActivationManager(masterKey.PrivateKey))
            using (ActivationManager verifier = new ActivationManager(masterKey.PublicKey))
            using (ActivationManager otherVerifier = new ActivationManager(otherKey.PublicKey))
            {
                ActivationKey key = ActivationKey.Parse(signer.GenerateActivationKey(data).ToString());

                Assert.Equal(383, key.ToString().Length);
                Assert.True(verifier.VerifyActivationKey(data, key));
                Assert.False(otherVerifier.VerifyActivationKey(data, key));

                data.ValidUntil = new DateTime(2030, 1, 1);
                Assert.False(verifier.VerifyActivationKey(data, key));
                Assert.Throws<CryptographicException>(() => verifier.GenerateActivationKey(data));
            }
        }

        [Theory]
        [InlineData(ActivationScope.EntireFarm, "F")]
        [InlineData(ActivationScope.WebApplication, "FW")]
        [InlineData(ActivationScope.SiteCollection, "FWC")]
        [InlineData(ActivationScope.SingleServer, "FS")]
        public void SignedTextHoldsTheIdsOfTheScope(ActivationScope scope, string ids)
        {
            ActivationData data = Data(scope);
            string expected = "RENRIVANTEST" + "S-1-5-20";

            foreach (char id in ids)
            {
                Guid guid = id == 'F' ? data.FarmId : id == 'W' ? data.WebApplicationId : id == 'C' ? data.SiteCollectionId : data.ServerId;
                expected += guid.ToString("N").ToUpperInvariant();
            }

            Assert.Equal(expected, ((IActivationData)data).LoadActivationText());

            data.ValidUntil = new DateTime(2025, 5, 13, 18, 30, 0);
            Assert.Equal(expected + "20250513", ((IActivationData)data).LoadActivationText());
        }

        [Fact]
        public void SignedTextNeedsIdentifierSecurityIdentifierAndScope()
        {
            Assert.Throws<InvalidOperationException>(() => ((IActivationData)new ActivationData() { SecurityIdentifier = "S" }).LoadActivationText());
            Assert.Throws<InvalidOperationException>(() => ((IActivationData)new ActivationData() { Identifier = "I" }).LoadActivationText());

            ActivationData data = Data((ActivationScope)7);
            Assert.Throws<InvalidOperationException>(() => ((IActivationData)data).LoadActivationText());
        }

        static ActivationData Data(ActivationScope scope)
        {
            return new ActivationData()
            {
                Identifier = "RenrivanTest",
                SecurityIdentifier = "s-1-5-20",
                FarmId = Guid.NewGuid(),
                WebApplicationId = Guid.NewGuid(),
                SiteCollectionId = Guid.NewGuid(),
                ServerId = Guid.NewGuid(),
                Scope = scope
            };
        }
    }
}
