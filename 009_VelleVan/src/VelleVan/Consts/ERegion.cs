namespace VelleVan.Consts
{
	/// <summary>Different ISO 3166-1 countries.</summary>
	public enum ERegion
	{
		/// <summary>Central Europe.</summary>
		eREG_CE = 900,
		eREG_WW = 0,
		/// <summary>Aruba.</summary>
		eREG_ABW = 533,		// Aruba
		/// <summary>Afghanistan.</summary>
		eREG_AFG = 4,		// Afghanistan
		/// <summary>Angola.</summary>
		eREG_AGO = 24,		// Angola
		/// <summary>Anguilla.</summary>
		eREG_AIA = 660,		// Anguilla
		/// <summary>Åland Islands.</summary>
		eREG_ALA = 248,     // Åland Islands
		/// <summary>Albania.</summary>
		eREG_ALB = 8,		// Albania
		/// <summary>Andorra.</summary>
		eREG_AND = 20,		// Andorra
		/// <summary>United Arab Emirates.</summary>
		eREG_ARE = 784,		// United Arab Emirates
		/// <summary>Argentina.</summary>
		eREG_ARG = 32,		// Argentina
		/// <summary>Armenia.</summary>
		eREG_ARM = 51,		// Armenia
		/// <summary>American Samoa.</summary>
		eREG_ASM = 16,		// American Samoa
		/// <summary>Antarctica.</summary>
		eREG_ATA = 10,		// Antarctica
		/// <summary>French Southern Territories.</summary>
		eREG_ATF = 260,		// French Southern Territories
		/// <summary>Antigua and Barbuda.</summary>
		eREG_ATG = 28,		// Antigua and Barbuda
		/// <summary>Australia.</summary>
		eREG_AUS = 36,		// Australia
		/// <summary>Austria.</summary>
		eREG_AUT = 40,		// Austria
		/// <summary>Azerbaijan.</summary>
		eREG_AZE = 31,		// Azerbaijan
		/// <summary>Burundi.</summary>
		eREG_BDI = 108,		// Burundi
		/// <summary>Belgium.</summary>
		eREG_BEL = 56,		// Belgium
		/// <summary>Benin.</summary>
		eREG_BEN = 204,		// Benin
		/// <summary>Bonaire, Sint Eustatius and Saba.</summary>
		eREG_BES = 535,		// Bonaire, Sint Eustatius and Saba
		/// <summary>Burkina Faso.</summary>
		eREG_BFA = 854,		// Burkina Faso
		/// <summary>Bangladesh.</summary>
		eREG_BGD = 50,		// Bangladesh
		/// <summary>Bulgaria.</summary>
		eREG_BGR = 100,		// Bulgaria
		/// <summary>Bahrain.</summary>
		eREG_BHR = 48,		// Bahrain
		/// <summary>Bahamas.</summary>
		eREG_BHS = 44,		// Bahamas
		/// <summary>Bosnia and Herzegovina.</summary>
		eREG_BIH = 70,		// Bosnia and Herzegovina
		/// <summary>Saint Barthélemy.</summary>
		eREG_BLM = 652,		// Saint Barthélemy
		/// <summary>Belarus.</summary>
		eREG_BLR = 112,		// Belarus
		/// <summary>Belize.</summary>
		eREG_BLZ = 84,		// Belize
		/// <summary>Bermuda.</summary>
		eREG_BMU = 60,		// Bermuda
		/// <summary>Bolivia, Plurinational State of.</summary>
		eREG_BOL = 68,		// Bolivia, Plurinational State of
		/// <summary>Brazil.</summary>
		eREG_BRA = 76,		// Brazil
		/// <summary>Barbados.</summary>
		eREG_BRB = 52,		// Barbados
		/// <summary>Brunei Darussalam.</summary>
		eREG_BRN = 96,		// Brunei Darussalam
		/// <summary>Bhutan.</summary>
		eREG_BTN = 64,		// Bhutan
		/// <summary>Bouvet Island.</summary>
		eREG_BVT = 74,		// Bouvet Island
		/// <summary>Botswana.</summary>
		eREG_BWA = 72,		// Botswana
		/// <summary>Central African Republic.</summary>
		eREG_CAF = 140,		// Central African Republic
		/// <summary>Canada.</summary>
		eREG_CAN = 124,		// Canada
		/// <summary>Cocos (Keeling) Islands.</summary>
		eREG_CCK = 166,		// Cocos (Keeling) Islands
		/// <summary>Switzerland.</summary>
		eREG_CHE = 756,		// Switzerland
		/// <summary>Chile.</summary>
		eREG_CHL = 152,		// Chile
		/// <summary>China.</summary>
		eREG_CHN = 156,		// China
		/// <summary>Côte d'Ivoire.</summary>
		eREG_CIV = 384,		// Côte d'Ivoire
		/// <summary>Cameroon.</summary>
		eREG_CMR = 120,		// Cameroon
		/// <summary>Congo, the Democratic Republic of the.</summary>
		eREG_COD = 180,		// Congo, the Democratic Republic of the
		/// <summary>Congo.</summary>
		eREG_COG = 178,		// Congo
		/// <summary>Cook Islands.</summary>
		eREG_COK = 184,		// Cook Islands
		/// <summary>Colombia.</summary>
		eREG_COL = 170,		// Colombia
		/// <summary>Comoros.</summary>
		eREG_COM = 174,		// Comoros
		/// <summary>Cabo Verde.</summary>
		eREG_CPV = 132,		// Cabo Verde
		/// <summary>Costa Rica.</summary>
		eREG_CRI = 188,		// Costa Rica
		/// <summary>Cuba.</summary>
		eREG_CUB = 192,		// Cuba
		/// <summary>Curaçao.</summary>
		eREG_CUW = 531,		// Curaçao
		/// <summary>Christmas Island.</summary>
		eREG_CXR = 162,		// Christmas Island
		/// <summary>Cayman Islands.</summary>
		eREG_CYM = 136,		// Cayman Islands
		/// <summary>Cyprus.</summary>
		eREG_CYP = 196,		// Cyprus
		/// <summary>Czechia.</summary>
		eREG_CZE = 203,		// Czechia
		/// <summary>Germany.</summary>
		eREG_DEU = 276,		// Germany
		/// <summary>Djibouti.</summary>
		eREG_DJI = 262,		// Djibouti
		/// <summary>Dominica.</summary>
		eREG_DMA = 212,		// Dominica
		/// <summary>Denmark.</summary>
		eREG_DNK = 208,		// Denmark
		/// <summary>Dominican Republic.</summary>
		eREG_DOM = 214,		// Dominican Republic
		/// <summary>Algeria.</summary>
		eREG_DZA = 12,		// Algeria
		/// <summary>Ecuador.</summary>
		eREG_ECU = 218,		// Ecuador
		/// <summary>Egypt.</summary>
		eREG_EGY = 818,		// Egypt
		/// <summary>Eritrea.</summary>
		eREG_ERI = 232,		// Eritrea
		/// <summary>Spain.</summary>
		eREG_ESP = 724,		// Spain
		/// <summary>Estonia.</summary>
		eREG_EST = 233,		// Estonia
		/// <summary>Ethiopia.</summary>
		eREG_ETH = 231,		// Ethiopia
		/// <summary>Finland.</summary>
		eREG_FIN = 246,		// Finland
		/// <summary>Fiji.</summary>
		eREG_FJI = 242,		// Fiji
		/// <summary>Falkland Islands (Malvinas).</summary>
		eREG_FLK = 238,		// Falkland Islands (Malvinas)
		/// <summary>France.</summary>
		eREG_FRA = 250,		// France
		/// <summary>Faroe Islands.</summary>
		eREG_FRO = 234,		// Faroe Islands
		/// <summary>Micronesia, Federated States of.</summary>
		eREG_FSM = 583,		// Micronesia, Federated States of
		/// <summary>Gabon.</summary>
		eREG_GAB = 266,		// Gabon
		/// <summary>United Kingdom.</summary>
		eREG_GBR = 826,		// United Kingdom
		/// <summary>Georgia.</summary>
		eREG_GEO = 268,		// Georgia
		/// <summary>Guernsey.</summary>
		eREG_GGY = 831,		// Guernsey
		/// <summary>Ghana.</summary>
		eREG_GHA = 288,		// Ghana
		/// <summary>Gibraltar.</summary>
		eREG_GIB = 292,		// Gibraltar
		/// <summary>Guinea.</summary>
		eREG_GIN = 324,		// Guinea
		/// <summary>Guadeloupe.</summary>
		eREG_GLP = 312,		// Guadeloupe
		/// <summary>Gambia.</summary>
		eREG_GMB = 270,		// Gambia
		/// <summary>Guinea-Bissau.</summary>
		eREG_GNB = 624,		// Guinea-Bissau
		/// <summary>Equatorial Guinea.</summary>
		eREG_GNQ = 226,		// Equatorial Guinea
		/// <summary>Greece.</summary>
		eREG_GRC = 300,		// Greece
		/// <summary>Grenada.</summary>
		eREG_GRD = 308,		// Grenada
		/// <summary>Greenland.</summary>
		eREG_GRL = 304,		// Greenland
		/// <summary>Guatemala.</summary>
		eREG_GTM = 320,		// Guatemala
		/// <summary>French Guiana.</summary>
		eREG_GUF = 254,		// French Guiana
		/// <summary>Guam.</summary>
		eREG_GUM = 316,		// Guam
		/// <summary>Guyana.</summary>
		eREG_GUY = 328,		// Guyana
		/// <summary>Hong Kong.</summary>
		eREG_HKG = 344,		// Hong Kong
		/// <summary>Heard Island and McDonald Islands.</summary>
		eREG_HMD = 334,		// Heard Island and McDonald Islands
		/// <summary>Honduras.</summary>
		eREG_HND = 340,		// Honduras
		/// <summary>Croatia.</summary>
		eREG_HRV = 191,		// Croatia
		/// <summary>Haiti.</summary>
		eREG_HTI = 332,		// Haiti
		/// <summary>Hungary.</summary>
		eREG_HUN = 348,		// Hungary
		/// <summary>Indonesia.</summary>
		eREG_IDN = 360,		// Indonesia
		/// <summary>Isle of Man.</summary>
		eREG_IMN = 833,		// Isle of Man
		/// <summary>India.</summary>
		eREG_IND = 356,		// India
		/// <summary>British Indian Ocean Territory.</summary>
		eREG_IOT = 86,		// British Indian Ocean Territory
		/// <summary>Ireland.</summary>
		eREG_IRL = 372,		// Ireland
		/// <summary>Iran, Islamic Republic of.</summary>
		eREG_IRN = 364,		// Iran, Islamic Republic of
		/// <summary>Iraq.</summary>
		eREG_IRQ = 368,		// Iraq
		/// <summary>Iceland.</summary>
		eREG_ISL = 352,		// Iceland
		/// <summary>Israel.</summary>
		eREG_ISR = 376,		// Israel
		/// <summary>Italy.</summary>
		eREG_ITA = 380,		// Italy
		/// <summary>Jamaica.</summary>
		eREG_JAM = 388,		// Jamaica
		/// <summary>Jersey.</summary>
		eREG_JEY = 832,		// Jersey
		/// <summary>Jordan.</summary>
		eREG_JOR = 400,		// Jordan
		/// <summary>Japan.</summary>
		eREG_JPN = 392,		// Japan
		/// <summary>Kazakhstan.</summary>
		eREG_KAZ = 398,		// Kazakhstan
		/// <summary>Kenya.</summary>
		eREG_KEN = 404,		// Kenya
		/// <summary>Kyrgyzstan.</summary>
		eREG_KGZ = 417,		// Kyrgyzstan
		/// <summary>Cambodia.</summary>
		eREG_KHM = 116,		// Cambodia
		/// <summary>Kiribati.</summary>
		eREG_KIR = 296,		// Kiribati
		/// <summary>Saint Kitts and Nevis.</summary>
		eREG_KNA = 659,		// Saint Kitts and Nevis
		/// <summary>Korea, Republic of.</summary>
		eREG_KOR = 410,		// Korea, Republic of
		/// <summary>Kuwait.</summary>
		eREG_KWT = 414,		// Kuwait
		/// <summary>Lao People's Democratic Republic.</summary>
		eREG_LAO = 418,		// Lao People's Democratic Republic
		/// <summary>Lebanon.</summary>
		eREG_LBN = 422,		// Lebanon
		/// <summary>Liberia.</summary>
		eREG_LBR = 430,		// Liberia
		/// <summary>Libya.</summary>
		eREG_LBY = 434,		// Libya
		/// <summary>Saint Lucia.</summary>
		eREG_LCA = 662,		// Saint Lucia
		/// <summary>Liechtenstein.</summary>
		eREG_LIE = 438,		// Liechtenstein
		/// <summary>Sri Lanka.</summary>
		eREG_LKA = 144,		// Sri Lanka
		/// <summary>Lesotho.</summary>
		eREG_LSO = 426,		// Lesotho
		/// <summary>Lithuania.</summary>
		eREG_LTU = 440,		// Lithuania
		/// <summary>Luxembourg.</summary>
		eREG_LUX = 442,		// Luxembourg
		/// <summary>Latvia.</summary>
		eREG_LVA = 428,		// Latvia
		/// <summary>Macao.</summary>
		eREG_MAC = 446,		// Macao
		/// <summary>Saint Martin (French part).</summary>
		eREG_MAF = 663,		// Saint Martin (French part)
		/// <summary>Morocco.</summary>
		eREG_MAR = 504,		// Morocco
		/// <summary>Monaco.</summary>
		eREG_MCO = 492,		// Monaco
		/// <summary>Moldova, Republic of.</summary>
		eREG_MDA = 498,		// Moldova, Republic of
		/// <summary>Madagascar.</summary>
		eREG_MDG = 450,		// Madagascar
		/// <summary>Maldives.</summary>
		eREG_MDV = 462,		// Maldives
		/// <summary>Mexico.</summary>
		eREG_MEX = 484,		// Mexico
		/// <summary>Marshall Islands.</summary>
		eREG_MHL = 584,		// Marshall Islands
		/// <summary>North Macedonia.</summary>
		eREG_MKD = 807,		// North Macedonia
		/// <summary>Mali.</summary>
		eREG_MLI = 466,		// Mali
		/// <summary>Malta.</summary>
		eREG_MLT = 470,		// Malta
		/// <summary>Myanmar.</summary>
		eREG_MMR = 104,		// Myanmar
		/// <summary>Montenegro.</summary>
		eREG_MNE = 499,		// Montenegro
		/// <summary>Mongolia.</summary>
		eREG_MNG = 496,		// Mongolia
		/// <summary>Northern Mariana Islands.</summary>
		eREG_MNP = 580,		// Northern Mariana Islands
		/// <summary>Mozambique.</summary>
		eREG_MOZ = 508,		// Mozambique
		/// <summary>Mauritania.</summary>
		eREG_MRT = 478,		// Mauritania
		/// <summary>Montserrat.</summary>
		eREG_MSR = 500,		// Montserrat
		/// <summary>Martinique.</summary>
		eREG_MTQ = 474,		// Martinique
		/// <summary>Mauritius.</summary>
		eREG_MUS = 480,		// Mauritius
		/// <summary>Malawi.</summary>
		eREG_MWI = 454,		// Malawi
		/// <summary>Malaysia.</summary>
		eREG_MYS = 458,		// Malaysia
		/// <summary>Mayotte.</summary>
		eREG_MYT = 175,		// Mayotte
		/// <summary>Namibia.</summary>
		eREG_NAM = 516,		// Namibia
		/// <summary>New Caledonia.</summary>
		eREG_NCL = 540,		// New Caledonia
		/// <summary>Niger.</summary>
		eREG_NER = 562,		// Niger
		/// <summary>Norfolk Island.</summary>
		eREG_NFK = 574,		// Norfolk Island
		/// <summary>Nigeria.</summary>
		eREG_NGA = 566,		// Nigeria
		/// <summary>Nicaragua.</summary>
		eREG_NIC = 558,		// Nicaragua
		/// <summary>Niue.</summary>
		eREG_NIU = 570,		// Niue
		/// <summary>Netherlands.</summary>
		eREG_NLD = 528,		// Netherlands
		/// <summary>Norway.</summary>
		eREG_NOR = 578,		// Norway
		/// <summary>Nepal.</summary>
		eREG_NPL = 524,		// Nepal
		/// <summary>Nauru.</summary>
		eREG_NRU = 520,		// Nauru
		/// <summary>New Zealand.</summary>
		eREG_NZL = 554,		// New Zealand
		/// <summary>Oman.</summary>
		eREG_OMN = 512,		// Oman
		/// <summary>Pakistan.</summary>
		eREG_PAK = 586,		// Pakistan
		/// <summary>Panama.</summary>
		eREG_PAN = 591,		// Panama
		/// <summary>Pitcairn.</summary>
		eREG_PCN = 612,		// Pitcairn
		/// <summary>Peru.</summary>
		eREG_PER = 604,		// Peru
		/// <summary>Philippines.</summary>
		eREG_PHL = 608,		// Philippines
		/// <summary>Palau.</summary>
		eREG_PLW = 585,		// Palau
		/// <summary>Papua New Guinea.</summary>
		eREG_PNG = 598,		// Papua New Guinea
		/// <summary>Poland.</summary>
		eREG_POL = 616,		// Poland
		/// <summary>Puerto Rico.</summary>
		eREG_PRI = 630,		// Puerto Rico
		/// <summary>Korea, Democratic People's Republic of.</summary>
		eREG_PRK = 408,		// Korea, Democratic People's Republic of
		/// <summary>Portugal.</summary>
		eREG_PRT = 620,		// Portugal
		/// <summary>Paraguay.</summary>
		eREG_PRY = 600,		// Paraguay
		/// <summary>Palestine, State of.</summary>
		eREG_PSE = 275,		// Palestine, State of
		/// <summary>French Polynesia.</summary>
		eREG_PYF = 258,		// French Polynesia
		/// <summary>Qatar.</summary>
		eREG_QAT = 634,		// Qatar
		/// <summary>Réunion.</summary>
		eREG_REU = 638,		// Réunion
		/// <summary>Romania.</summary>
		eREG_ROU = 642,		// Romania
		/// <summary>Russian Federation.</summary>
		eREG_RUS = 643,		// Russian Federation
		/// <summary>Rwanda.</summary>
		eREG_RWA = 646,		// Rwanda
		/// <summary>Saudi Arabia.</summary>
		eREG_SAU = 682,		// Saudi Arabia
		/// <summary>Sudan.</summary>
		eREG_SDN = 729,		// Sudan
		/// <summary>Senegal.</summary>
		eREG_SEN = 686,		// Senegal
		/// <summary>Singapore.</summary>
		eREG_SGP = 702,		// Singapore
		/// <summary>South Georgia and the South Sandwich Islands.</summary>
		eREG_SGS = 239,		// South Georgia and the South Sandwich Islands
		/// <summary>Saint Helena, Ascension and Tristan da Cunha.</summary>
		eREG_SHN = 654,		// Saint Helena, Ascension and Tristan da Cunha
		/// <summary>Svalbard and Jan Mayen.</summary>
		eREG_SJM = 744,		// Svalbard and Jan Mayen
		/// <summary>Solomon Islands.</summary>
		eREG_SLB = 90,		// Solomon Islands
		/// <summary>Sierra Leone.</summary>
		eREG_SLE = 694,		// Sierra Leone
		/// <summary>El Salvador.</summary>
		eREG_SLV = 222,		// El Salvador
		/// <summary>San Marino.</summary>
		eREG_SMR = 674,		// San Marino
		/// <summary>Somalia.</summary>
		eREG_SOM = 706,		// Somalia
		/// <summary>Saint Pierre and Miquelon.</summary>
		eREG_SPM = 666,		// Saint Pierre and Miquelon
		/// <summary>Serbia.</summary>
		eREG_SRB = 688,		// Serbia
		/// <summary>South Sudan.</summary>
		eREG_SSD = 728,		// South Sudan
		/// <summary>Sao Tome and Principe.</summary>
		eREG_STP = 678,		// Sao Tome and Principe
		/// <summary>Suriname.</summary>
		eREG_SUR = 740,		// Suriname
		/// <summary>Slovakia.</summary>
		eREG_SVK = 703,		// Slovakia
		/// <summary>Slovenia.</summary>
		eREG_SVN = 705,		// Slovenia
		/// <summary>Sweden.</summary>
		eREG_SWE = 752,		// Sweden
		/// <summary>Eswatini.</summary>
		eREG_SWZ = 748,		// Eswatini
		/// <summary>Sint Maarten (Dutch part).</summary>
		eREG_SXM = 534,		// Sint Maarten (Dutch part)
		/// <summary>Seychelles.</summary>
		eREG_SYC = 690,		// Seychelles
		/// <summary>Syrian Arab Republic.</summary>
		eREG_SYR = 760,		// Syrian Arab Republic
		/// <summary>Turks and Caicos Islands.</summary>
		eREG_TCA = 796,		// Turks and Caicos Islands
		/// <summary>Chad.</summary>
		eREG_TCD = 148,		// Chad
		/// <summary>Togo.</summary>
		eREG_TGO = 768,		// Togo
		/// <summary>Thailand.</summary>
		eREG_THA = 764,		// Thailand
		/// <summary>Tajikistan.</summary>
		eREG_TJK = 762,		// Tajikistan
		/// <summary>Tokelau.</summary>
		eREG_TKL = 772,		// Tokelau
		/// <summary>Turkmenistan.</summary>
		eREG_TKM = 795,		// Turkmenistan
		/// <summary>Timor-Leste.</summary>
		eREG_TLS = 626,		// Timor-Leste
		/// <summary>Tonga.</summary>
		eREG_TON = 776,		// Tonga
		/// <summary>Trinidad and Tobago.</summary>
		eREG_TTO = 780,		// Trinidad and Tobago
		/// <summary>Tunisia.</summary>
		eREG_TUN = 788,		// Tunisia
		/// <summary>Turkey.</summary>
		eREG_TUR = 792,		// Turkey
		/// <summary>Tuvalu.</summary>
		eREG_TUV = 798,		// Tuvalu
		/// <summary>Taiwan, Province of China.</summary>
		eREG_TWN = 158,		// Taiwan, Province of China
		/// <summary>Tanzania, United Republic of.</summary>
		eREG_TZA = 834,		// Tanzania, United Republic of
		/// <summary>Uganda.</summary>
		eREG_UGA = 800,		// Uganda
		/// <summary>Ukraine.</summary>
		eREG_UKR = 804,		// Ukraine
		/// <summary>United States Minor Outlying Islands.</summary>
		eREG_UMI = 581,		// United States Minor Outlying Islands
		/// <summary>Uruguay.</summary>
		eREG_URY = 858,		// Uruguay
		/// <summary>United States.</summary>
		eREG_USA = 840,		// United States
		/// <summary>Uzbekistan.</summary>
		eREG_UZB = 860,		// Uzbekistan
		/// <summary>Holy See.</summary>
		eREG_VAT = 336,		// Holy See
		/// <summary>Saint Vincent and the Grenadines.</summary>
		eREG_VCT = 670,		// Saint Vincent and the Grenadines
		/// <summary>Venezuela, Bolivarian Republic of.</summary>
		eREG_VEN = 862,		// Venezuela, Bolivarian Republic of
		/// <summary>Virgin Islands, British.</summary>
		eREG_VGB = 92,		// Virgin Islands, British
		/// <summary>Virgin Islands, U.S.</summary>
		eREG_VIR = 850,		// Virgin Islands, U.S.
		/// <summary>Viet Nam.</summary>
		eREG_VNM = 704,		// Viet Nam
		/// <summary>Vanuatu.</summary>
		eREG_VUT = 548,		// Vanuatu
		/// <summary>Wallis and Futuna.</summary>
		eREG_WLF = 876,		// Wallis and Futuna
		/// <summary>Samoa.</summary>
		eREG_WSM = 882,		// Samoa
		/// <summary>Yemen.</summary>
		eREG_YEM = 887,		// Yemen
		/// <summary>South Africa.</summary>
		eREG_ZAF = 710,		// South Africa
		/// <summary>Zambia.</summary>
		eREG_ZMB = 894,		// Zambia
		/// <summary>Zimbabwe.</summary>
		eREG_ZWE = 716		// Zimbabwe
	}
}
