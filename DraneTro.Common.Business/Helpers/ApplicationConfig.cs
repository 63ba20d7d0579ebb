/*
 * Holds fixed service endpoints, two hex-encoded public keys, user-facing error and information
 * texts, thumbnail control names, and client credential and token URL constants. All members are
 * const, so their values are compiled into every assembly that references them, and changing one
 * needs those assemblies rebuilt. The API URLs end in a slash, which matters when relative paths
 * are appended to them.
 */
namespace DraneTro.Common.Business.Helpers
{
    public static class ApplicationConfig
    {
        /// <summary>
        /// The trailing slash keeps "api/" when combined through the Uri(base, relative)
        /// constructor with a relative path such as "patients"; a relative path starting with "/"
        /// would drop "api/".
        /// </summary>
        public const string BASEURL = "https://mobws-prod.example/api/";
        /// <summary>
        /// A host separate from BASEURL, kept beside the key constants below.
        /// </summary>
        public const string CERTIFICATE_BASEURL = "https://mobws-qa.example/api/";
        /// <summary>
        /// Stored in uppercase hex, while the new key below is lowercase, so any string comparison
        /// against both must ignore case.
        /// </summary>
        public const string CERTIFICATE_OLD_PUBLIC_KEY = "3082020A0282020100AFC29A1C998CD188BD5D73BDA17220CE5E84E94ED67AE4D3680861D95A63335112DF71F4BE2402CEE16A8B9D78AA461C85FB6A9824E96D3DB2040DF19637FACA8C31FE1AFD62991B501539F5466F7010122CC0560DE58006A3C53BB334A0FC74F8DDFF883384BA4F19B04731B1B83A9E5217CF23F759008F734CBF6BE9B39A7B194C71A551DF57CE15C14BDAAC9C383BEC73141F2E0625305178F8228F872DE8770C09915EEEF32D7E74D14DD2EB396116DB89DC66512D4362D1340AF98C92E56955E33AE03D51F53902ADAF6D624E02DCD4ED9EA07E2B48C08B5E92FB762A476D1031E0705E146207A4C23D83F206178C8A4D5E69A1E73E99F1217071DAA632DCDEA31501242894C6AFE9BB33238560AF724CDFA2B927E46346AA0FED441B771891ECFD5A27477AC9ACC00B8D45C028CD27657D9DD8E84EBCA7983A1DED5491FDE7A113F74B30DC5E0A48FD6A6C00B6969D4F3A7C68E551A1433FB35DC5575A58EA010CC3427BF86D7996524A67166B9202775F03CF62F64BB53ECAE120DB108F8E0C73994FC7312141E8D8D18DCF5B17FAA20B76FDA70D1B23B232A286907680905561D9606FD82A910E9AD76A852D88F33C168F59FCA8800AD621B8255657AF09D4B28F7D9BFA95621E3C782285B011221205D0490869E1D996B4AD96E8B770B7FD710BE19828D3899F5E2F021C9252375965D31CF60424D08AFAB4046F250203010001";
        /// <summary>
        /// The + joins of const strings form one compile-time constant, so the split across lines
        /// adds no run-time cost.
        /// </summary>
        public const string CERTIFICATE_NEW_PUBLIC_KEY = "3082010a02820101009482092d8759639fab1dfd0f70f5e80a95c8a9d715905a8fd75b0650653ddf58" +
                                                         "282f35430e17bec1ad391b15347e60699416247a16239dfb1186febc89d8f6c4689422b1923afa3e28f22f19ecc6" +
                                                         "4f3fa65fa36072a2b32b19cc798fa401b4d5006d942bbb4451b92155a9f04a51df60362f7a7f08f134eefd768ca4f" +
                                                         "78862a9dc615d01260adbaddea0050706bd448bc9a2797ecb1a4ef582ba5f19a339e646df207a0560c69f45bf0f06" +
                                                         "e93b2f38e6e9011ffbd076a4f6a2c70f12e3839198f09a0bc1d973b82f73bc4023c8dfda0d79bf8af3db3b52f4047" +
                                                         "90ed99897e0db06f36507f89834762d3e56eaf74e52e6a08da2031a079ee91042c62b82b956f90203010001";
        /// <summary>
        /// The texts below are complete messages meant to be shown to users as they are.
        /// </summary>
        public const string ERROR_CERTIFICATE_TRUST = "Certificate trust failed, Please try again later.";
        public const string ERROR_NETWORK = "Unavailable of Network, Please try again later.";
        public const string ERROR_SOS_MESSAGE = "Unable to deliver message now, Please try again later.";
        public const string INFORMATION_SOS_MESSAGE = "SOS request sent successfully.";
        public const string ERROR_SERVER_MESSAGE = "Unable to Connect to Server";
        /// <summary>
        /// Each numbered name is this base plus a digit 1 to 5; for example, THUMBNAIL_CTRL_NAME +
        /// 3 equals THUMBNAIL3.
        /// </summary>
        public const string THUMBNAIL_CTRL_NAME = "Thumbnail";
        public const string THUMBNAIL1 = "Thumbnail1";
        public const string THUMBNAIL2 = "Thumbnail2";
        public const string THUMBNAIL3 = "Thumbnail3";
        public const string THUMBNAIL4 = "Thumbnail4";
        public const string THUMBNAIL5 = "Thumbnail5";
        /// <summary>
        /// Client credential constants kept beside the token endpoint URL below.
        /// </summary>
        public const string CLIENTID = "<CLIENT_ID>";
        public const string CLIENTSECRET = "<CLIENT_SECRET>";
        public const string AUTHTOKENURL = "https://auth-server.example/as/token.oauth2";
    }
}
