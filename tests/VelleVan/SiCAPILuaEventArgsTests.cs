/*
 * Tests how SiCAPILuaEventArgs hands out the arguments of a Lua call and converts them to enums,
 * including the exception texts for values that can't be converted.
 */
using System.Collections;
using VelleVan;
using VelleVan.Consts;
using Xunit;

namespace Tests.VelleVan
{
    public class SiCAPILuaEventArgsTests
    {
        [Fact]
        public void LuaArgumentsAfterTheFunctionNameConvertToEnums()
        {
            var args = new SiCAPILuaEventArgs(new ArrayList { "prepCheck.start", "ePROD_prepCheck", 18.0, EProduct.ePROD_Cerec }, null);

            // A start of 1 skips the function name at index 0, leaving 3 of the 4 items.
            // ConvertToEnum must accept all three: a name, a whole double and a value that is
            // already an enum.
            object[] parameters = args.GetParameters(1);

            Assert.Equal(3, parameters.Length);
            Assert.Equal(EProduct.PREPCHECK, SiCAPILuaEventArgs.ConvertToEnum<EProduct>(parameters[0]));
            Assert.Equal(EProduct.ePROD_prepCheck, SiCAPILuaEventArgs.ConvertToEnum<EProduct>(parameters[1]));
            Assert.Equal(EProduct.ePROD_Cerec, SiCAPILuaEventArgs.ConvertToEnum<EProduct>(parameters[2]));
        }

        [Fact]
        public void GetParametersPastTheEndGivesNothing()
        {
            var args = new SiCAPILuaEventArgs(new ArrayList { "a", "b" }, null);

            // A start equal to the count of 2 must give an empty array; a start of 3, past the
            // end, must give null.
            Assert.Empty(args.GetParameters(2));
            Assert.Null(args.GetParameters(3));
        }

        [Fact]
        public void ConvertToEnumRefusesFractionsAndOtherTypesWithTheCallersText()
        {
            var fraction = Assert.Throws<SiCLuaException>(() => SiCAPILuaEventArgs.ConvertToEnum<EProduct>(1.5, "product of start"));
            var other = Assert.Throws<SiCLuaException>(() => SiCAPILuaEventArgs.ConvertToEnum<EProduct>(true));

            // A fraction gets the wrong-format text, with the caller's text after a newline. A
            // type that can't be converted gets a text naming both types.
            Assert.Equal("Wrong Format for VelleVan.Consts.EProduct\nproduct of start", fraction.Message);
            Assert.Equal("Cannot Convert Type System.Boolean to VelleVan.Consts.EProduct", other.Message);
        }
    }
}
