/*
 * The module's files name no namespaces outside TorsaZo: the types they take from VelleVan and FenraNo come in here.
 */
global using VelleVan.Consts;        // SiSMessageBoxData, EColorSchemes, EMessageBoxType, EMessageBoxResult, EMessageBoxFlags
global using FenraNo.Converter;      // SiEMathOperator
global using FenraNo.CustomControls; // SiIConnectorTarget, SiEConnectorDirection
global using FenraNo.Helpers;        // SiCWin32Helper
