/*
 * Gathers the program's fixed text into one class of compile-time constants. It holds short keys,
 * most of whose text repeats their own identifiers, along with the words "Success" and "Error", a
 * relative request path that expects a value appended, an absolute store URL and an embedded JSON
 * array of country records. Nothing here runs or keeps state, so there is no call order to
 * respect, and readers take each value by type name. Const values are copied into the code that
 * uses them when that code is compiled, so a change here reaches other assemblies only after they
 * are rebuilt. The country table stays plain text until something parses it as JSON.
 */
namespace torsaTro.Gen_Classes
{
    /// <summary>
    /// Every member is const, which C# treats as static, so each value is read as clsConstants.Name
    /// and an instance of this class gives access to nothing extra. Const strings can also serve as
    /// switch case labels and attribute arguments, which static readonly fields cannot.
    /// </summary>
    public class clsConstants
    {
        /// <summary>
        /// The text is exactly "Success" with a capital S. Default string equality in C# is ordinal
        /// and case-sensitive, so "success" or "SUCCESS" does not equal this constant.
        /// </summary>
        public const string successstring = "Success";
        /// <summary>
        /// The identifier says failed but the text is "Error". A comparison against the literal
        /// "Failed" would therefore not match this value, because callers compare against the text,
        /// not the name.
        /// </summary>
        public const string failedstring = "Error";
        /// <summary>
        /// The identifier and the text differ here too, and the stored value is "LoginCredential".
        /// Renaming the identifier leaves the value alone. Editing the text changes the key itself,
        /// so if this is used as a storage key, anything already saved under "LoginCredential"
        /// would no longer be found.
        /// </summary>
        public const string logindetails = "LoginCredential";
        /// <summary>
        /// From here through userAccountLinked, each key's text is a copy of its identifier, and
        /// every key text in the class differs from every other. A refactoring rename changes the
        /// identifier but not the quoted text, so the two may stop matching. The quoted text is
        /// what the program sees at run time, and keeping each text distinct is what keeps the keys
        /// apart.
        /// </summary>
        public const string UserSupList = "UserSupList";
        public const string userAppPlan = "userAppPlan";
        /// <summary>
        /// This key begins with a lowercase letter while UserFooterSetting begins with an uppercase
        /// one. Under ordinal comparison "UserSetting" would not equal "userSetting", so the exact
        /// casing must be kept.
        /// </summary>
        public const string userSetting = "userSetting";
        public const string UserFooterSetting = "UserFooterSetting";
        public const string Langsave = "Langsave";
        /// <summary>
        /// BDCategory and BDLIST are separate keys that share the prefix "BD". A prefix test such
        /// as StartsWith("BD") would accept both, while exact equality tells them apart.
        /// </summary>
        public const string BDCategory = "BDCategory";
        /// <summary>
        /// The letters after the prefix are all uppercase, so "BDList" is a different value from
        /// this one.
        /// </summary>
        public const string BDLIST = "BDLIST";
        /// <summary>
        /// MINcheck and Degcheck follow different capitalization patterns, and only the exact text
        /// matches. For example, "Mincheck" or "DEGcheck" would not equal either key.
        /// </summary>
        public const string MINcheck = "MINcheck";
        public const string Degcheck = "Degcheck";
        public const string ppSignificatorCheck = "ppSignificatorCheck";
        public const string userAccountLinked = "userAccountLinked";
        /// <summary>
        /// The @ makes this a verbatim literal, so each "" becomes a single " at run time and
        /// yields plain JSON. The embedded line breaks and indentation are whitespace that JSON
        /// parsing skips. Entries are objects with string fields Country, TimeZone and Zone, and
        /// case-sensitive deserializers need those exact names. Country lookups must match the
        /// uppercase text and punctuation exactly, such as "U.K.". Zone ends in E or W, and that
        /// letter must be stripped before a numeric parse. "-0.0" parses to negative zero, so x
        /// &lt; 0 is false although the text starts with '-'. Parse under the invariant culture,
        /// because where '.' groups thousands, "4.30" can read as 430.
        /// </summary>
        public const string CountryData = @"[
    {
        ""Country"": ""AFGHANISTAN"",
        ""TimeZone"": ""4.30"",
        ""Zone"": ""67.30E""
    },
    {
        ""Country"": ""ALBANIA"",
        ""TimeZone"": ""1.0"",
        ""Zone"": ""15.00E""
    },
    {
        ""Country"": ""ALGERIA"",
        ""TimeZone"": ""1.0"",
        ""Zone"": ""15.00E""
    },
    {
        ""Country"": ""ANDORRA"",
        ""TimeZone"": ""1.0"",
        ""Zone"": ""15.00E""
    },
    {
        ""Country"": ""ANGOLA"",
        ""TimeZone"": ""1.0"",
        ""Zone"": ""15.00E""
    },
    {
        ""Country"": ""ANGUILLA"",
        ""TimeZone"": ""-4.0"",
        ""Zone"": ""60.00W""
    },
    {
        ""Country"": ""ANTIGUA & BAR."",
        ""TimeZone"": ""-4.0"",
        ""Zone"": ""60.00W""
    },
    {
        ""Country"": ""ARGENTINA"",
        ""TimeZone"": ""-3.0"",
        ""Zone"": ""45.00W""
    },
    {
        ""Country"": ""ARMENIA"",
        ""TimeZone"": ""3.0"",
        ""Zone"": ""45.00E""
    },
    {
        ""Country"": ""ARUBA"",
        ""TimeZone"": ""-4.0"",
        ""Zone"": ""60.00W""
    },
    {
        ""Country"": ""AUSTRALIA"",
        ""TimeZone"": ""10.0"",
        ""Zone"": ""150.00E""
    },
    {
        ""Country"": ""AUSTRIA"",
        ""TimeZone"": ""1.0"",
        ""Zone"": ""15.00E""
    },
    {
        ""Country"": ""AZERBAIJAN"",
        ""TimeZone"": ""3.0"",
        ""Zone"": ""45.00E""
    },
    {
        ""Country"": ""AZORES"",
        ""TimeZone"": ""-2.0"",
        ""Zone"": ""30.00W""
    },
    {
        ""Country"": ""BAHAMAS"",
        ""TimeZone"": ""-5.0"",
        ""Zone"": ""75.00W""
    },
    {
        ""Country"": ""BAHRAIN"",
        ""TimeZone"": ""3.0"",
        ""Zone"": ""45.00E""
    },
    {
        ""Country"": ""BANGLADESH"",
        ""TimeZone"": ""6.0"",
        ""Zone"": ""90.00E""
    },
    {
        ""Country"": ""BARBADOS"",
        ""TimeZone"": ""-4.0"",
        ""Zone"": ""60.00W""
    },
    {
        ""Country"": ""BELARUS"",
        ""TimeZone"": ""2.0"",
        ""Zone"": ""30.00E""
    },
    {
        ""Country"": ""BELGIUM"",
        ""TimeZone"": ""1.0"",
        ""Zone"": ""15.00E""
    },
    {
        ""Country"": ""BELIZE"",
        ""TimeZone"": ""-6.0"",
        ""Zone"": ""90.00W""
    },
    {
        ""Country"": ""BENIN"",
        ""TimeZone"": ""1.0"",
        ""Zone"": ""15.00E""
    },
    {
        ""Country"": ""BERMUDA"",
        ""TimeZone"": ""-4.0"",
        ""Zone"": ""60.00W""
    },
    {
        ""Country"": ""BHUTAN"",
        ""TimeZone"": ""5.30"",
        ""Zone"": ""82.30E""
    },
    {
        ""Country"": ""BOLIVIA"",
        ""TimeZone"": ""-4.0"",
        ""Zone"": ""60.00W""
    },
    {
        ""Country"": ""BOSNIA & HERZ."",
        ""TimeZone"": ""1.0"",
        ""Zone"": ""15.00E""
    },
    {
        ""Country"": ""BOTSWANA"",
        ""TimeZone"": ""2.0"",
        ""Zone"": ""30.00E""
    },
    {
        ""Country"": ""BRAZIL"",
        ""TimeZone"": ""-3.0"",
        ""Zone"": ""45.00W""
    },
    {
        ""Country"": ""BRUNEI"",
        ""TimeZone"": ""8.0"",
        ""Zone"": ""120.00E""
    },
    {
        ""Country"": ""BULGARIA"",
        ""TimeZone"": ""2.0"",
        ""Zone"": ""30.00E""
    },
    {
        ""Country"": ""BURKINA & FASSO"",
        ""TimeZone"": ""-0.0"",
        ""Zone"": ""00.00W""
    },
    {
        ""Country"": ""BURMA"",
        ""TimeZone"": ""6.30"",
        ""Zone"": ""97.30E""
    },
    {
        ""Country"": ""BURUNDI"",
        ""TimeZone"": ""2.0"",
        ""Zone"": ""30.00E""
    },
    {
        ""Country"": ""CAMBODIA"",
        ""TimeZone"": ""7.0"",
        ""Zone"": ""105.00E""
    },
    {
        ""Country"": ""CAMEROON"",
        ""TimeZone"": ""1.0"",
        ""Zone"": ""15.00E""
    },
    {
        ""Country"": ""CANADA"",
        ""TimeZone"": ""-5.0"",
        ""Zone"": ""75.00W""
    },
    {
        ""Country"": ""CANARY IS."",
        ""TimeZone"": ""-0.0"",
        ""Zone"": ""00.00W""
    },
    {
        ""Country"": ""CAPE VERDE"",
        ""TimeZone"": ""-1.0"",
        ""Zone"": ""15.00W""
    },
    {
        ""Country"": ""CAYMAN IS."",
        ""TimeZone"": ""-5.0"",
        ""Zone"": ""75.00W""
    },
    {
        ""Country"": ""CEN. AFR. REP."",
        ""TimeZone"": ""1.0"",
        ""Zone"": ""15.00E""
    },
    {
        ""Country"": ""CEUTA"",
        ""TimeZone"": ""-0.0"",
        ""Zone"": ""00.00W""
    },
    {
        ""Country"": ""CHAD"",
        ""TimeZone"": ""1.0"",
        ""Zone"": ""15.00E""
    },
    {
        ""Country"": ""CHANNEL IS."",
        ""TimeZone"": ""-4.0"",
        ""Zone"": ""60.00W""
    },
    {
        ""Country"": ""CHILE"",
        ""TimeZone"": ""-4.0"",
        ""Zone"": ""60.00W""
    },
    {
        ""Country"": ""CHINA"",
        ""TimeZone"": ""8.0"",
        ""Zone"": ""120.00E""
    },
    {
        ""Country"": ""COLOMBIA"",
        ""TimeZone"": ""-5.0"",
        ""Zone"": ""75.00W""
    },
    {
        ""Country"": ""COMOROS"",
        ""TimeZone"": ""3.0"",
        ""Zone"": ""45.00E""
    },
    {
        ""Country"": ""CONGO"",
        ""TimeZone"": ""1.0"",
        ""Zone"": ""15.00E""
    },
    {
        ""Country"": ""COOK IS."",
        ""TimeZone"": ""-10.0"",
        ""Zone"": ""150.00W""
    },
    {
        ""Country"": ""COSTA RICA"",
        ""TimeZone"": ""-6.0"",
        ""Zone"": ""90.00W""
    },
    {
        ""Country"": ""CROATIA"",
        ""TimeZone"": ""1.0"",
        ""Zone"": ""15.00E""
    },
    {
        ""Country"": ""CUBA"",
        ""TimeZone"": ""-5.0"",
        ""Zone"": ""75.00W""
    },
    {
        ""Country"": ""CYPRUS"",
        ""TimeZone"": ""2.0"",
        ""Zone"": ""30.00E""
    },
    {
        ""Country"": ""CZECHO"",
        ""TimeZone"": ""1.0"",
        ""Zone"": ""15.00E""
    },
    {
        ""Country"": ""DENMARK"",
        ""TimeZone"": ""1.0"",
        ""Zone"": ""15.00E""
    },
    {
        ""Country"": ""DJIBOUTI"",
        ""TimeZone"": ""3.0"",
        ""Zone"": ""45.00E""
    },
    {
        ""Country"": ""DOMINICA"",
        ""TimeZone"": ""-4.0"",
        ""Zone"": ""60.00W""
    },
    {
        ""Country"": ""DOMINICAN REP."",
        ""TimeZone"": ""-4.0"",
        ""Zone"": ""60.00W""
    },
    {
        ""Country"": ""ECUADOR"",
        ""TimeZone"": ""-5.0"",
        ""Zone"": ""75.00W""
    },
    {
        ""Country"": ""EGYPT"",
        ""TimeZone"": ""2.0"",
        ""Zone"": ""30.00E""
    },
    {
        ""Country"": ""EL SALVADOR"",
        ""TimeZone"": ""-6.0"",
        ""Zone"": ""90.00W""
    },
    {
        ""Country"": ""EQ. GUINEA"",
        ""TimeZone"": ""1.0"",
        ""Zone"": ""15.00E""
    },
    {
        ""Country"": ""ESTONIA"",
        ""TimeZone"": ""2.0"",
        ""Zone"": ""30.00E""
    },
    {
        ""Country"": ""ETHIOPIA"",
        ""TimeZone"": ""3.0"",
        ""Zone"": ""45.00E""
    },
    {
        ""Country"": ""FAEROE IS."",
        ""TimeZone"": ""-0.0"",
        ""Zone"": ""00.00W""
    },
    {
        ""Country"": ""FALKLAND IS."",
        ""TimeZone"": ""-3.0"",
        ""Zone"": ""45.00W""
    },
    {
        ""Country"": ""FED.ST.OF MICRO."",
        ""TimeZone"": ""10.0"",
        ""Zone"": ""150.00E""
    },
    {
        ""Country"": ""FIJI"",
        ""TimeZone"": ""12.0"",
        ""Zone"": ""180.00E""
    },
    {
        ""Country"": ""FINLAND"",
        ""TimeZone"": ""2.0"",
        ""Zone"": ""30.00E""
    },
    {
        ""Country"": ""FRANCE"",
        ""TimeZone"": ""1.0"",
        ""Zone"": ""15.00E""
    },
    {
        ""Country"": ""GABON"",
        ""TimeZone"": ""1.0"",
        ""Zone"": ""15.00E""
    },
    {
        ""Country"": ""GAMBIA"",
        ""TimeZone"": ""1.0"",
        ""Zone"": ""15.00E""
    },
    {
        ""Country"": ""GEORGIA"",
        ""TimeZone"": ""3.0"",
        ""Zone"": ""45.00E""
    },
    {
        ""Country"": ""GERMANY"",
        ""TimeZone"": ""1.0"",
        ""Zone"": ""15.00E""
    },
    {
        ""Country"": ""GHANA"",
        ""TimeZone"": ""-0.0"",
        ""Zone"": ""00.00W""
    },
    {
        ""Country"": ""GIBRALTAR"",
        ""TimeZone"": ""1.0"",
        ""Zone"": ""15.00E""
    },
    {
        ""Country"": ""GREECE"",
        ""TimeZone"": ""2.0"",
        ""Zone"": ""30.00E""
    },
    {
        ""Country"": ""GREENLAND"",
        ""TimeZone"": ""-3.0"",
        ""Zone"": ""45.00W""
    },
    {
        ""Country"": ""GRENADA"",
        ""TimeZone"": ""-4.0"",
        ""Zone"": ""60.00W""
    },
    {
        ""Country"": ""GUADELOUPE"",
        ""TimeZone"": ""-4.0"",
        ""Zone"": ""60.00W""
    },
    {
        ""Country"": ""GUAM"",
        ""TimeZone"": ""10.0"",
        ""Zone"": ""150.00E""
    },
    {
        ""Country"": ""GUATEMALA"",
        ""TimeZone"": ""-6.0"",
        ""Zone"": ""90.00W""
    },
    {
        ""Country"": ""GUIANA"",
        ""TimeZone"": ""-0.0"",
        ""Zone"": ""00.00W""
    },
    {
        ""Country"": ""GUINEA"",
        ""TimeZone"": ""-0.0"",
        ""Zone"": ""00.00W""
    },
    {
        ""Country"": ""GUINEA-BISSAU"",
        ""TimeZone"": ""-0.0"",
        ""Zone"": ""00.00W""
    },
    {
        ""Country"": ""GUYANA"",
        ""TimeZone"": ""-3.0"",
        ""Zone"": ""45.00W""
    },
    {
        ""Country"": ""HAITI"",
        ""TimeZone"": ""-5.0"",
        ""Zone"": ""75.00W""
    },
    {
        ""Country"": ""HONDURAS"",
        ""TimeZone"": ""-6.0"",
        ""Zone"": ""90.00W""
    },
    {
        ""Country"": ""HONG KONG"",
        ""TimeZone"": ""8.0"",
        ""Zone"": ""120.00E""
    },
    {
        ""Country"": ""HUNGARY"",
        ""TimeZone"": ""1.0"",
        ""Zone"": ""15.00E""
    },
    {
        ""Country"": ""ICELAND"",
        ""TimeZone"": ""-0.0"",
        ""Zone"": ""00.00W""
    },
    {
        ""Country"": ""INDIA"",
        ""TimeZone"": ""5.30"",
        ""Zone"": ""82.30E""
    },
    {
        ""Country"": ""INDONESIA"",
        ""TimeZone"": ""7.0"",
        ""Zone"": ""105.00E""
    },
    {
        ""Country"": ""IRAN"",
        ""TimeZone"": ""3.30"",
        ""Zone"": ""52.30E""
    },
    {
        ""Country"": ""IRAQ"",
        ""TimeZone"": ""3.0"",
        ""Zone"": ""45.00E""
    },
    {
        ""Country"": ""IRELAND"",
        ""TimeZone"": ""-0.0"",
        ""Zone"": ""00.00W""
    },
    {
        ""Country"": ""ISLE OF MAN"",
        ""TimeZone"": ""-0.0"",
        ""Zone"": ""00.00W""
    },
    {
        ""Country"": ""ISRAEL"",
        ""TimeZone"": ""2.0"",
        ""Zone"": ""30.00E""
    },
    {
        ""Country"": ""ITALY"",
        ""TimeZone"": ""1.0"",
        ""Zone"": ""15.00E""
    },
    {
        ""Country"": ""IVORY COAST"",
        ""TimeZone"": ""-0.0"",
        ""Zone"": ""00.00W""
    },
    {
        ""Country"": ""JAMAICA"",
        ""TimeZone"": ""-5.0"",
        ""Zone"": ""75.00W""
    },
    {
        ""Country"": ""JAPAN"",
        ""TimeZone"": ""9.0"",
        ""Zone"": ""135.00E""
    },
    {
        ""Country"": ""JORDAN"",
        ""TimeZone"": ""2.0"",
        ""Zone"": ""30.00E""
    },
    {
        ""Country"": ""KAZAKHSTAN"",
        ""TimeZone"": ""5.0"",
        ""Zone"": ""75.00E""
    },
    {
        ""Country"": ""KENYA"",
        ""TimeZone"": ""3.0"",
        ""Zone"": ""45.00E""
    },
    {
        ""Country"": ""KIRIBATI"",
        ""TimeZone"": ""12.0"",
        ""Zone"": ""180.00E""
    },
    {
        ""Country"": ""KUWAIT"",
        ""TimeZone"": ""3.0"",
        ""Zone"": ""45.00E""
    },
    {
        ""Country"": ""KYRGYZSTAN"",
        ""TimeZone"": ""5.0"",
        ""Zone"": ""75.00E""
    },
    {
        ""Country"": ""LAOS"",
        ""TimeZone"": ""7.0"",
        ""Zone"": ""105.00E""
    },
    {
        ""Country"": ""LATVIA"",
        ""TimeZone"": ""2.0"",
        ""Zone"": ""30.00E""
    },
    {
        ""Country"": ""LEBANON"",
        ""TimeZone"": ""2.0"",
        ""Zone"": ""30.00E""
    },
    {
        ""Country"": ""LESOTHO"",
        ""TimeZone"": ""2.0"",
        ""Zone"": ""30.00E""
    },
    {
        ""Country"": ""LIBERIA"",
        ""TimeZone"": ""-0.0"",
        ""Zone"": ""00.00W""
    },
    {
        ""Country"": ""LIBYA"",
        ""TimeZone"": ""2.0"",
        ""Zone"": ""30.00E""
    },
    {
        ""Country"": ""LIECHTENSTEIN"",
        ""TimeZone"": ""1.0"",
        ""Zone"": ""15.00E""
    },
    {
        ""Country"": ""LITHUANIA"",
        ""TimeZone"": ""2.0"",
        ""Zone"": ""30.00E""
    },
    {
        ""Country"": ""LUXEMBOURG"",
        ""TimeZone"": ""1.0"",
        ""Zone"": ""15.00E""
    },
    {
        ""Country"": ""MACAO"",
        ""TimeZone"": ""8.0"",
        ""Zone"": ""120.00E""
    },
    {
        ""Country"": ""MACEDONIA"",
        ""TimeZone"": ""1.0"",
        ""Zone"": ""15.00E""
    },
    {
        ""Country"": ""MADAGASCAR"",
        ""TimeZone"": ""3.0"",
        ""Zone"": ""45.00E""
    },
    {
        ""Country"": ""MADEIRA"",
        ""TimeZone"": ""-1.0"",
        ""Zone"": ""15.00W""
    },
    {
        ""Country"": ""MALAYSIA"",
        ""TimeZone"": ""8.0"",
        ""Zone"": ""120.00E""
    },
    {
        ""Country"": ""MALDIVES"",
        ""TimeZone"": ""5.0"",
        ""Zone"": ""75.00E""
    },
    {
        ""Country"": ""MALI"",
        ""TimeZone"": ""-0.0"",
        ""Zone"": ""00.00W""
    },
    {
        ""Country"": ""MALTA"",
        ""TimeZone"": ""1.0"",
        ""Zone"": ""15.00E""
    },
    {
        ""Country"": ""MALWI"",
        ""TimeZone"": ""2.0"",
        ""Zone"": ""30.00E""
    },
    {
        ""Country"": ""MARSHALL IS."",
        ""TimeZone"": ""11.0"",
        ""Zone"": ""165.00E""
    },
    {
        ""Country"": ""MARTINIQUE"",
        ""TimeZone"": ""-4.0"",
        ""Zone"": ""60.00W""
    },
    {
        ""Country"": ""MAURITANIA"",
        ""TimeZone"": ""-0.0"",
        ""Zone"": ""00.00W""
    },
    {
        ""Country"": ""MAURITIUS"",
        ""TimeZone"": ""4.0"",
        ""Zone"": ""60.00E""
    },
    {
        ""Country"": ""MAYOTTE"",
        ""TimeZone"": ""3.0"",
        ""Zone"": ""45.00E""
    },
    {
        ""Country"": ""MELILA"",
        ""TimeZone"": ""-0.0"",
        ""Zone"": ""00.00W""
    },
    {
        ""Country"": ""MEXICO"",
        ""TimeZone"": ""-6.0"",
        ""Zone"": ""90.00W""
    },
    {
        ""Country"": ""MOLDOVA"",
        ""TimeZone"": ""2.0"",
        ""Zone"": ""30.00E""
    },
    {
        ""Country"": ""MONACO"",
        ""TimeZone"": ""1.0"",
        ""Zone"": ""15.00E""
    },
    {
        ""Country"": ""MONGOLIA"",
        ""TimeZone"": ""8.0"",
        ""Zone"": ""120.00E""
    },
    {
        ""Country"": ""MONTSERRAT"",
        ""TimeZone"": ""-4.0"",
        ""Zone"": ""60.00W""
    },
    {
        ""Country"": ""MOROCCO"",
        ""TimeZone"": ""1.0"",
        ""Zone"": ""15.00E""
    },
    {
        ""Country"": ""MOZAMBIQUE"",
        ""TimeZone"": ""2.0"",
        ""Zone"": ""30.00E""
    },
    {
        ""Country"": ""MYANMAR"",
        ""TimeZone"": ""6.0"",
        ""Zone"": ""90.00E""
    },
    {
        ""Country"": ""NAMIBIA"",
        ""TimeZone"": ""2.0"",
        ""Zone"": ""30.00E""
    },
    {
        ""Country"": ""NAURU"",
        ""TimeZone"": ""12.0"",
        ""Zone"": ""180.00E""
    },
    {
        ""Country"": ""NEPAL"",
        ""TimeZone"": ""5.30"",
        ""Zone"": ""82.30E""
    },
    {
        ""Country"": ""NETHERLANDS"",
        ""TimeZone"": ""1.0"",
        ""Zone"": ""15.00E""
    },
    {
        ""Country"": ""NETHERLANDS ANT."",
        ""TimeZone"": ""-4.0"",
        ""Zone"": ""60.00W""
    },
    {
        ""Country"": ""NEW CALEDONIA"",
        ""TimeZone"": ""11.0"",
        ""Zone"": ""165.00E""
    },
    {
        ""Country"": ""NEW ZEALAND"",
        ""TimeZone"": ""12.0"",
        ""Zone"": ""180.00E""
    },
    {
        ""Country"": ""NICARAGUA"",
        ""TimeZone"": ""-6.0"",
        ""Zone"": ""90.00W""
    },
    {
        ""Country"": ""NIGER"",
        ""TimeZone"": ""1.0"",
        ""Zone"": ""15.00E""
    },
    {
        ""Country"": ""NIGERIA"",
        ""TimeZone"": ""1.0"",
        ""Zone"": ""15.00E""
    },
    {
        ""Country"": ""NIUE"",
        ""TimeZone"": ""2.0"",
        ""Zone"": ""30.00E""
    },
    {
        ""Country"": ""NORTH KOREA"",
        ""TimeZone"": ""8.0"",
        ""Zone"": ""120.00E""
    },
    {
        ""Country"": ""NORTH MARIANASCH"",
        ""TimeZone"": ""10.0"",
        ""Zone"": ""150.00E""
    },
    {
        ""Country"": ""NORWAY"",
        ""TimeZone"": ""1.0"",
        ""Zone"": ""15.00E""
    },
    {
        ""Country"": ""OMAN"",
        ""TimeZone"": ""4.0"",
        ""Zone"": ""60.00E""
    },
    {
        ""Country"": ""PAKISTAN"",
        ""TimeZone"": ""5.0"",
        ""Zone"": ""75.00E""
    },
    {
        ""Country"": ""PANAMA"",
        ""TimeZone"": ""-5.0"",
        ""Zone"": ""75.00W""
    },
    {
        ""Country"": ""PAPUA NEW GUINEA"",
        ""TimeZone"": ""10.0"",
        ""Zone"": ""150.00E""
    },
    {
        ""Country"": ""PARAGUAY"",
        ""TimeZone"": ""-4.0"",
        ""Zone"": ""60.00W""
    },
    {
        ""Country"": ""PERU"",
        ""TimeZone"": ""-5.0"",
        ""Zone"": ""75.00W""
    },
    {
        ""Country"": ""PHILIPPINES"",
        ""TimeZone"": ""8.0"",
        ""Zone"": ""120.00E""
    },
    {
        ""Country"": ""PITCAIRN IS."",
        ""TimeZone"": ""-8.30"",
        ""Zone"": ""127.30W""
    },
    {
        ""Country"": ""POLAND"",
        ""TimeZone"": ""1.0"",
        ""Zone"": ""15.00E""
    },
    {
        ""Country"": ""POLYNESIA"",
        ""TimeZone"": ""-10.0"",
        ""Zone"": ""150.00W""
    },
    {
        ""Country"": ""PORTUGAL"",
        ""TimeZone"": ""-0.0"",
        ""Zone"": ""00.00W""
    },
    {
        ""Country"": ""PUERTO RICO"",
        ""TimeZone"": ""-4.0"",
        ""Zone"": ""60.00W""
    },
    {
        ""Country"": ""QATAR"",
        ""TimeZone"": ""3.0"",
        ""Zone"": ""45.00E""
    },
    {
        ""Country"": ""REP. OF PALAU"",
        ""TimeZone"": ""9.0"",
        ""Zone"": ""135.00E""
    },
    {
        ""Country"": ""REUNION"",
        ""TimeZone"": ""4.0"",
        ""Zone"": ""60.00E""
    },
    {
        ""Country"": ""ROMANIA"",
        ""TimeZone"": ""2.0"",
        ""Zone"": ""30.00E""
    },
    {
        ""Country"": ""RUSSIA"",
        ""TimeZone"": ""2.0"",
        ""Zone"": ""30.00E""
    },
    {
        ""Country"": ""RWANDA"",
        ""TimeZone"": ""2.0"",
        ""Zone"": ""30.00E""
    },
    {
        ""Country"": ""SAINT LUCIA"",
        ""TimeZone"": ""-4.0"",
        ""Zone"": ""60.00W""
    },
    {
        ""Country"": ""SAMOA"",
        ""TimeZone"": ""-11.0"",
        ""Zone"": ""165.00W""
    },
    {
        ""Country"": ""SAN MARINO"",
        ""TimeZone"": ""1.0"",
        ""Zone"": ""15.00E""
    },
    {
        ""Country"": ""SAO TOME & E-PRI"",
        ""TimeZone"": ""-0.0"",
        ""Zone"": ""00.00W""
    },
    {
        ""Country"": ""SAUDI ARABIA"",
        ""TimeZone"": ""3.0"",
        ""Zone"": ""45.00E""
    },
    {
        ""Country"": ""SENEGAL"",
        ""TimeZone"": ""-0.0"",
        ""Zone"": ""00.00W""
    },
    {
        ""Country"": ""SEYCHELLES"",
        ""TimeZone"": ""4.0"",
        ""Zone"": ""60.00E""
    },
    {
        ""Country"": ""SIERRA LEONE"",
        ""TimeZone"": ""-0.0"",
        ""Zone"": ""00.00W""
    },
    {
        ""Country"": ""SINGAPORE"",
        ""TimeZone"": ""8.0"",
        ""Zone"": ""120.00E""
    },
    {
        ""Country"": ""SLOVAK"",
        ""TimeZone"": ""1.0"",
        ""Zone"": ""15.00E""
    },
    {
        ""Country"": ""SLOVENIA"",
        ""TimeZone"": ""1.0"",
        ""Zone"": ""15.00E""
    },
    {
        ""Country"": ""SOLOMON IS."",
        ""TimeZone"": ""11.0"",
        ""Zone"": ""165.00E""
    },
    {
        ""Country"": ""SOMALIA"",
        ""TimeZone"": ""3.0"",
        ""Zone"": ""45.00E""
    },
    {
        ""Country"": ""SOUTH AFRICA"",
        ""TimeZone"": ""2.0"",
        ""Zone"": ""30.00E""
    },
    {
        ""Country"": ""SOUTH KOREA"",
        ""TimeZone"": ""9.0"",
        ""Zone"": ""135.00E""
    },
    {
        ""Country"": ""SPAIN"",
        ""TimeZone"": ""1.0"",
        ""Zone"": ""15.00E""
    },
    {
        ""Country"": ""SRI LANKA"",
        ""TimeZone"": ""5.30"",
        ""Zone"": ""82.30E""
    },
    {
        ""Country"": ""ST. HELENA"",
        ""TimeZone"": ""-0.0"",
        ""Zone"": ""00.00W""
    },
    {
        ""Country"": ""ST. KITTS-NEVIS"",
        ""TimeZone"": ""-4.0"",
        ""Zone"": ""60.00W""
    },
    {
        ""Country"": ""ST. PIERRE & MIQ"",
        ""TimeZone"": ""-3.0"",
        ""Zone"": ""45.00W""
    },
    {
        ""Country"": ""ST. VIN. & GREN."",
        ""TimeZone"": ""-4.0"",
        ""Zone"": ""60.00W""
    },
    {
        ""Country"": ""SUDAN"",
        ""TimeZone"": ""2.0"",
        ""Zone"": ""30.00E""
    },
    {
        ""Country"": ""SURINAME"",
        ""TimeZone"": ""-3.0"",
        ""Zone"": ""45.00W""
    },
    {
        ""Country"": ""SWAZILAND"",
        ""TimeZone"": ""2.0"",
        ""Zone"": ""30.00E""
    },
    {
        ""Country"": ""SWEDEN"",
        ""TimeZone"": ""1.0"",
        ""Zone"": ""15.00E""
    },
    {
        ""Country"": ""SWITZERLAND"",
        ""TimeZone"": ""1.0"",
        ""Zone"": ""15.00E""
    },
    {
        ""Country"": ""SYRIA"",
        ""TimeZone"": ""2.0"",
        ""Zone"": ""30.00E""
    },
    {
        ""Country"": ""TAIWAN"",
        ""TimeZone"": ""8.0"",
        ""Zone"": ""120.00E""
    },
    {
        ""Country"": ""TAJIKISTAN"",
        ""TimeZone"": ""4.0"",
        ""Zone"": ""60.00E""
    },
    {
        ""Country"": ""TANZANIA"",
        ""TimeZone"": ""3.0"",
        ""Zone"": ""45.00E""
    },
    {
        ""Country"": ""THAILAND"",
        ""TimeZone"": ""7.0"",
        ""Zone"": ""105.00E""
    },
    {
        ""Country"": ""TOGO"",
        ""TimeZone"": ""-0.0"",
        ""Zone"": ""00.00W""
    },
    {
        ""Country"": ""TONGA"",
        ""TimeZone"": ""13.0"",
        ""Zone"": ""195.00E""
    },
    {
        ""Country"": ""TRINIDAD &TOBAGO"",
        ""TimeZone"": ""-4.0"",
        ""Zone"": ""60.00W""
    },
    {
        ""Country"": ""TUNISIA"",
        ""TimeZone"": ""1.0"",
        ""Zone"": ""15.00E""
    },
    {
        ""Country"": ""TURKEY"",
        ""TimeZone"": ""3.0"",
        ""Zone"": ""45.00E""
    },
    {
        ""Country"": ""TURKMENISTAN"",
        ""TimeZone"": ""4.0"",
        ""Zone"": ""60.00E""
    },
    {
        ""Country"": ""TURKS &CAICOS"",
        ""TimeZone"": ""-5.0"",
        ""Zone"": ""75.00W""
    },
    {
        ""Country"": ""TUVALU"",
        ""TimeZone"": ""12.0"",
        ""Zone"": ""180.00E""
    },
    {
        ""Country"": ""U.A.E."",
        ""TimeZone"": ""4.0"",
        ""Zone"": ""60.00E""
    },
    {
        ""Country"": ""U.K."",
        ""TimeZone"": ""-0.0"",
        ""Zone"": ""00.00W""
    },
    {
        ""Country"": ""USA"",
        ""TimeZone"": ""-4.0"",
        ""Zone"": ""60.00W""
    },
    {
        ""Country"": ""UGANDA"",
        ""TimeZone"": ""3.0"",
        ""Zone"": ""45.00E""
    },
    {
        ""Country"": ""UKRAINE"",
        ""TimeZone"": ""2.0"",
        ""Zone"": ""30.00E""
    },
    {
        ""Country"": ""URUGUAY"",
        ""TimeZone"": ""-3.0"",
        ""Zone"": ""45.00W""
    },
    {
        ""Country"": ""UZBEKISTAN"",
        ""TimeZone"": ""5.0"",
        ""Zone"": ""75.00E""
    },
    {
        ""Country"": ""VANUATU"",
        ""TimeZone"": ""11.0"",
        ""Zone"": ""165.00E""
    },
    {
        ""Country"": ""VATICAN CITY"",
        ""TimeZone"": ""1.0"",
        ""Zone"": ""15.00E""
    },
    {
        ""Country"": ""VENEZUELLA"",
        ""TimeZone"": ""-4.0"",
        ""Zone"": ""60.00W""
    },
    {
        ""Country"": ""VIETNAM"",
        ""TimeZone"": ""7.0"",
        ""Zone"": ""105.00E""
    },
    {
        ""Country"": ""VIRGIN IS. (UK)"",
        ""TimeZone"": ""-4.0"",
        ""Zone"": ""60.00W""
    },
    {
        ""Country"": ""VIRGIN IS. (USA)"",
        ""TimeZone"": ""-4.0"",
        ""Zone"": ""60.00W""
    },
    {
        ""Country"": ""WALLIS & FUTUNA"",
        ""TimeZone"": ""12.0"",
        ""Zone"": ""180.00E""
    },
    {
        ""Country"": ""WEST SAHARA"",
        ""TimeZone"": ""-1.0"",
        ""Zone"": ""15.00W""
    },
    {
        ""Country"": ""WESTSAMOA"",
        ""TimeZone"": ""-11.0"",
        ""Zone"": ""165.00W""
    },
    {
        ""Country"": ""YEMEN NORTH"",
        ""TimeZone"": ""3.0"",
        ""Zone"": ""45.00E""
    },
    {
        ""Country"": ""YUGOSLAVIA"",
        ""TimeZone"": ""1.0"",
        ""Zone"": ""15.00E""
    },
    {
        ""Country"": ""ZAIRE"",
        ""TimeZone"": ""2.0"",
        ""Zone"": ""30.00E""
    },
    {
        ""Country"": ""ZAMBIA"",
        ""TimeZone"": ""2.0"",
        ""Zone"": ""30.00E""
    },
    {
        ""Country"": ""ZIMBABWE"",
        ""TimeZone"": ""2.0"",
        ""Zone"": ""30.00E""
    }
]";
        /// <summary>
        /// Like the short keys near the top, this text repeats its identifier. Ordinal comparison
        /// makes "appFirstLogin" a different value.
        /// </summary>
        public const string AppFirstLogin = "AppFirstLogin";
        /// <summary>
        /// This key's text also equals its identifier, and the capital A is part of the value that
        /// must be matched.
        /// </summary>
        public const string AppReview = "AppReview";

        public const string getWTDB = "wt/getWTDB?dt=";
        /// <summary>
        /// The @ changes nothing here, since the text has no backslashes or quotes. Unlike getWTDB,
        /// this is an absolute https URL that needs neither a base address nor an appended value.
        /// Its id query parameter selects the store entry it points to, so editing that parameter
        /// points the link at a different entry.
        /// </summary>
        public const string appUrl = @"https://play.google.com/store/apps/details?id=com.elsato.kundliChakraPro";
    }
}
