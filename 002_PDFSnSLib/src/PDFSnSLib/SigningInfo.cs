using System.Collections.Generic;
using PDFSnSLib.Policy;

namespace PDFSnSLib
{
	/*
	 * Класс SigningInfo предназначен для хранения информации, необходимой для подписания
	*/
	public class SigningInfo
	{
		private VerificationInfo verificationInfo;
		private LongTermSigningInfo longTermInfo;
		private List<SignatureField> signatures;
		private Signer signer;
		private List<ARPServerInfo> clcARPServers;
		private PSSRevProviderInfo pssRevProviderInfo;
		private PolicyCheckingInfo policyChecking;
		private bool isTrial;
		// информация для данного подписанта
		public Signer Signer {
			get { return signer; }
			set { signer = value; }
		}		
		// список подписей
		public List<SignatureField> Signatures {
			get { return signatures; }
			set { signatures = value; }
		}		
		// информация для формирования подписей типа CAdES-BES, CAdES-T, CAdES-C, CAdES-X и CAdES-A
		public LongTermSigningInfo LongTerm {
			get { return longTermInfo; }
			set { longTermInfo = value; }
		}		
		// информация о ОКСП и инициаторе
		public VerificationInfo Verification {
			get { return verificationInfo; }
			set { verificationInfo = value; }
		}
		
		// идентификаторы серверов ли для привязки
		public List<ARPServerInfo> ARPServers {
			get { return clcARPServers; }
			set { clcARPServers = value; }
		}		
		
		// является ли подписание Признаком тестового подписания
		public bool IsTrial {
			get { return isTrial; }
			set { isTrial = value; }
		}		
		
		// информация для проверки состояния сертификата удостоверяющего центра
		public PSSRevProviderInfo PSSRevProviderInfo {
			get { return pssRevProviderInfo; }
			set { pssRevProviderInfo = value; }
		}		
		
		// контроль реализации профиля
		public PolicyCheckingInfo PolicyCheckingInfo {
			get { return policyChecking; }
			set { policyChecking = value; }
		}
	}
}
