/*
 * Round-trips a mixed-script string through Encrypt, Base64 and Decrypt. With another phrase,
 * either a CryptographicException or different text passes.
 */
using System;
using Xunit;

public class TripleDesCryptoTests
{
	[Fact]
	public void DecryptGivesBackTheTextOnlyWithTheSamePassPhrase ()
	{
		string text = "Grüße, ĳzer — 東京 line";
		string cypher = Convert.ToBase64String (TripleDesCrypto.Encrypt (text, "pass phrase"));

		Assert.Equal (text, TripleDesCrypto.Decrypt (cypher, "pass phrase"));
		string other;
		try {
			other = TripleDesCrypto.Decrypt (cypher, "another phrase");
		} catch (System.Security.Cryptography.CryptographicException) {
			other = null;
		}
		Assert.NotEqual (text, other);
	}
}
