/*
 * Wraps files in CMS/PKCS #7 structures, with the signer certificate, chain, digest algorithm,
 * recipients and logger all taken from the policy object. Sign builds an attached SignedCms blob
 * and writes it to a file. SignSeal signs first and then puts the signed bytes in an EnvelopedCms
 * for the policy's recipients, so a receiver must call Decrypt before Verify. Verify decodes a
 * signed blob, checks the signature, reads the signing time, evaluates chain trust and maps the
 * outcome to a SignatureStatus. Decrypt opens an envelope with certificates from the user's
 * personal store.
 */
using System;
using NLog;
using iTextSharp.text.pdf;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using Org.BouncyCastle.Utilities.Date;
using PDFSnSLib.Policy;

namespace PDFSnSLib
{
	/*
	 * Класс FileSnSManager предназначен для подписи файлов заранее определенной политикой.
	 * 
	 * Политика представлена классом FileSnSPolicy.
	 * 
	 * Подпись и шифрование файлов реализуется статическими методами Sign() и SignSeal().
	*/
	public class FileSnSManager
	{
		#region Подписание

		// метод статически подписывает Файл инфраструктурой PKI
		public static void Sign(byte[] toBeSigned, string PDFNameSigned, FileSnSPolicy FileSNSPolicy) {
			// This check runs before the try block, so empty input is rejected without an error
			// being logged.
			if (toBeSigned == null || toBeSigned.Length <= 0)
				throw new Exception("Данные для подписания документа");
			try {
				FileSNSPolicy.Logger.Info("Подписывается Файл");
				SigningInfo signingInfo = FileSNSPolicy.Signing;
				FileSNSPolicy.Logger.Info("Подписант: " + signingInfo.Signer.SignerCert.GetNameInfo(X509NameType.SimpleName, false) +
					" " + "серийный номер: " + signingInfo.Signer.SignerCert.SerialNumber);
				// The private overload only returns the encoded message; File.WriteAllBytes then
				// creates or overwrites the target file.
				byte[] signature = Sign(toBeSigned, FileSNSPolicy);
				File.WriteAllBytes(PDFNameSigned, signature);
			} catch (Exception e) {
				FileSNSPolicy.Logger.ErrorException("Во время подписи Файла произошла ошибка", e);
				throw e;
			}
		}

		// выполняет подписание Файла
		private static byte[] Sign(byte[] toBeSigned, FileSnSPolicy clpSNSP)
		{
			if (toBeSigned == null || toBeSigned.Length <= 0)
				throw new Exception("Данные для подписания документа");
			ContentInfo contentInfo = new ContentInfo(toBeSigned);
			// Passing false for detached embeds the content in the message, which is what lets
			// Verify recover the signed bytes later.
			SignedCms signedCms = new SignedCms(contentInfo, false);
			CmsSigner cmsSigner = new CmsSigner(clpSNSP.Signing.Signer.SignerCert);
			// With IncludeOption.None the signer certificate is not added automatically, so the
			// certificates placed in the message are exactly the ones added below.
			cmsSigner.IncludeOption = X509IncludeOption.None;
			// When the chain has more than one entry, every entry except the last is embedded;
			// with three entries, indices 0 and 1 go in. Otherwise only the signer certificate is
			// embedded.
			if (clpSNSP.Signing.Signer.CertChain != null && clpSNSP.Signing.Signer.CertChain.Count > 1) {
				for (int i = 0; i < clpSNSP.Signing.Signer.CertChain.Count - 1; i++)
					cmsSigner.Certificates.Add(clpSNSP.Signing.Signer.CertChain[i]);
			} else
				cmsSigner.Certificates.Add(clpSNSP.Signing.Signer.SignerCert);
			// The signing time is a signed attribute, and Verify reads it back as the signature
			// date.
			cmsSigner.SignedAttributes.Add(new Pkcs9SigningTime());

			// Only the first signature field's algorithm sets the digest; with no fields,
			// CmsSigner keeps its default digest algorithm.
			if (clpSNSP.Signing.Signatures.Count > 0) {
				SignatureAlgorithms algorithm = clpSNSP.Signing.Signatures[0].SigningAlgorithm;
				cmsSigner.DigestAlgorithm = Licensing.PdfHelpers.GetDigestAlgorithm(algorithm);
			}

			// Sign the CMS/PKCS #7 message.
			signedCms.ComputeSignature(cmsSigner, false);

			// encode the signed CMS/PKCS #7 message.
			return signedCms.Encode();
		}

		#endregion Подписание

		#region Подписание и Шифрование

		// выполняет шифрование данных
		private static byte[] Seal(byte[] data, SealingInfo SealingInfo)
		{
			if (data == null || data.Length <= 0)
				throw new Exception("Данные для шифрования документа");
			ContentInfo contentInfo = new ContentInfo(new Oid(Constants.EnvelopedData), data);
			AlgorithmIdentifier algId = Licensing.PdfHelpers.ToAlgorithmID(SealingInfo.Sealer.EncryptionAlgorithm);
			EnvelopedCms cms = new EnvelopedCms(contentInfo, algId);
			// The cast requires a CertificateBasedSealer, and any other sealer type throws
			// InvalidCastException. Each recipient certificate becomes one CmsRecipient, and any
			// of their private keys can open the envelope.
			cms.Encrypt(GetCollection(((CertificateBasedSealer)SealingInfo.Sealer).Recipients));
			return cms.Encode();
		}

		// метод статически подписывает Файл инфраструктурой PKI и затем шифрует его по открытому ключу Recipient
		public static void SignSeal(byte[] toBeSigned, string PDFNameSigned, FileSnSPolicy clpPSSNP)
		{
			clpPSSNP.Logger.Info("Подписывается и шифруется Файл");
			if (toBeSigned == null || toBeSigned.Length <= 0)
				throw new Exception("Данные для подписания документа");
			// Signing comes first, so the signature travels inside the encrypted envelope.
			byte[] signedPDF = Sign(toBeSigned, clpPSSNP);
			byte[] res = Seal(signedPDF, clpPSSNP.Sealing);
			if (res == null || res.Length <= 0)
				throw new Exception("Шифрование не выполнено");
			File.WriteAllBytes(PDFNameSigned, res);
		}

		#endregion Подписание и Шифрование

		#region Верификация

		// верифицирует Файл, т.е проверяет, выполнено ли подписание корректными ключами
		public static SignatureFieldProperties Verify(byte[] pdfFile, PDFSnSPolicy clpPSSNP)
		{
			SignatureFieldProperties sfp = new SignatureFieldProperties();
			SignerProperties sigProp = new SignerProperties();
			DateTimeProperties timeProp = new DateTimeProperties();
			sfp.Document = new DocumentProperties();
			ContentInfo contentInfo = new ContentInfo(pdfFile);
			SignedCms signedCms = new SignedCms(contentInfo, false);
			try {
				// Decode replaces the content passed to the constructor. Any decoding failure, or
				// a message with no signers, is reported as the same CryptographicException.
				signedCms.Decode(pdfFile);
				if (signedCms.SignerInfos.Count <= 0)
					throw new CryptographicException("Cannot decode the specified file");
			} catch (Exception){
				// Cannot decode the specified file
				throw new CryptographicException("Cannot decode the specified file");
			}
			X509Certificate2[] certs = GetArray(signedCms.Certificates);
			sigProp.CertificateChain = new List<X509Certificate2>(certs);
			sigProp.Name = signedCms.SignerInfos[0].Certificate.GetNameInfo(X509NameType.SimpleName, false);
			List<X509Certificate2> listRoots = new List<X509Certificate2>();
			// Only certificates whose subject differs from their issuer are kept, so self-signed
			// certificates are left out of the extra store used below.
			foreach (X509Certificate2 x1 in certs) {
				if (!x1.SubjectName.Name.Equals(x1.IssuerName.Name))
					listRoots.Add(x1);
			}
			try {
				X509Certificate2Collection cert = new X509Certificate2Collection(listRoots.ToArray());
				// With verifySignatureOnly set to true, only the signature value is checked, not
				// certificate validity; chain trust is evaluated separately further down.
				signedCms.CheckSignature(cert, true);
			} catch (CryptographicException ex){
				// Проверьте: включен ли созданный Вами корень в локальное хранилище сертификатов или его цепочку
				clpPSSNP.Logger.Info("Проверьте: включен ли созданный Вами корень в локальное хранилище сертификатов или его цепочку. " + ex.Message);
				throw ex;
			}

			// определение даты и времени подписания
			for (int i = 0; i < signedCms.SignerInfos[0].SignedAttributes.Count; ++i) {
				Pkcs9SigningTime signingTime = (signedCms.SignerInfos[0].SignedAttributes[i].Values[0] as Pkcs9SigningTime);
				if (signingTime != null) {
					Pkcs9SigningTime signTime = (Pkcs9SigningTime)signedCms.SignerInfos[0].SignedAttributes[i].Values[0];
					timeProp.DateTime = signTime.SigningTime.ToLocalTime();
				}
			}
			// DateTimeFrom is set to SignerClock just before the comparison, so the TSAClock
			// branch is not taken here, validationDateTime is null, and the chain is validated
			// against the current time.
			timeProp.DateTimeFrom = SignatureClock.SignerClock;
			DateTime? validationDateTime = (timeProp.DateTimeFrom == SignatureClock.TSAClock && timeProp.TimestampStatus == TrustStatus.Trusted) ? 
				new DateTime?(timeProp.DateTime) : null;
			// The out arguments fill the chain and chain-status fields of sigProp directly.
			sigProp.TrustStatus = Licensing.ChainTrustVerifier.VerifyChainTrust(signedCms.SignerInfos[0].Certificate, listRoots.ToArray(), validationDateTime, out sigProp.certificateChain, out sigProp.chainStatus);
			sigProp.ValidationTime = validationDateTime != null ? validationDateTime.Value : DateTime.Now;
			sfp.Signer = sigProp;
			sfp.DateTime = timeProp;
			// NotTrusted maps to Unknown, and Trusted maps according to revocation status. Any
			// other trust status leaves sfp.Status at its default.
			if (sigProp.TrustStatus == TrustStatus.NotTrusted)
				sfp.Status = SignatureStatus.Unknown;
			else if (sigProp.TrustStatus == TrustStatus.Trusted) {
				switch (sigProp.ChainRevocationStatus) {
					case RevocationStatus.Good:
						sfp.Status = SignatureStatus.Valid;
						break;
					case RevocationStatus.Revoked:
						sfp.Status = SignatureStatus.Revoked;
						break;
					case RevocationStatus.Unknown:
						sfp.Status = SignatureStatus.Unknown;
						break;
					default:
						sfp.Status = SignatureStatus.Unknown;
						break;
				}
			}
			// For attached messages the signer is removed and the embedded content is stored as
			// the document revision; detached messages leave Revision unset.
			if (!signedCms.Detached) {
				signedCms.RemoveSignature(0);
				sfp.Document.Revision = signedCms.ContentInfo.Content;
			}			
			return sfp;
		}
		
		// вспомогательный метод для преобразования коллекции в массив
		private static X509Certificate2[] GetArray(X509Certificate2Collection col)
		{
			List<X509Certificate2> list = new List<X509Certificate2>();
			foreach (X509Certificate2 cert in col)
				list.Add(cert);
			return list.ToArray();
		}
		
		#endregion Верификация
		
		#region Шифрование
		
		// расшифровывает данные (открытый ключ, закрытый - в системе)
		public static byte[] Decrypt(byte[] toBeDecrypted) {
			ContentInfo info = new ContentInfo(new Oid(Constants.EnvelopedData), toBeDecrypted);
			EnvelopedCms env = new EnvelopedCms(info);				
			// A store opened without a location is the current user's personal store. Its
			// certificates are passed as the extra store, so decryption needs a recipient
			// certificate with an accessible private key.
			X509Store store = new X509Store(StoreName.My);
			store.Open(OpenFlags.ReadOnly);
			env.Decode(toBeDecrypted);
			env.Decrypt(store.Certificates);
			
			store.Close();
			return env.ContentInfo.Content;			
		}
		
		// метод, создающий коллекцию получателей зашифрованного пакета данных
		private static CmsRecipientCollection GetCollection(Recipient[] recipients)
		{
			CmsRecipientCollection collection = new CmsRecipientCollection();
			foreach (Recipient x in recipients)
				collection.Add(new CmsRecipient(x.Certificate));
			return collection;
		}
		
		#endregion Шифрование
	}
}
