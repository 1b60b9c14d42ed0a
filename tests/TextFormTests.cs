/*
 * Checks that the text formats for money, percent and numbers read back as values, and that name
 * and age helpers build their results.
 */
using Library;
using Xunit;

public class TextFormTests
{
    [Fact]
    public void NumberFormatsReadBackAndEmptyReadsAsZero()
    {
        Assert.Equal("$1,234.50", TextForm.SetDollar(1234.5m, 2));
        // -1234.5 at 0 places becomes 1,235, rounded away from zero, with the minus sign before
        // the dollar sign.
        Assert.Equal("-$1,235", TextForm.SetDollar(-1234.5m, 0));
        Assert.Equal(1234.5m, TextForm.GetDecimal(TextForm.SetDollar(1234.5m, 2)));
        Assert.Equal("3.50%", TextForm.SetPercent(3.5m, 2));
        Assert.Equal(3.5m, TextForm.GetDecimal("3.50%"));
        Assert.Equal("12,346", TextForm.SetReal(12345.6m, 0));
        Assert.Equal(65, TextForm.GetInt32(TextForm.SetInteger(65)));
        Assert.Equal(0m, TextForm.GetDecimal(""));
        // Text that is not a number reads as 0, as empty text does.
        Assert.Equal(0, TextForm.GetInt32("abc"));
    }

    [Fact]
    public void NamesLeaveOutEmptyParts()
    {
        Assert.Equal("Ann Lee Smith", PersonName.NameFull("Ann", "Lee", "Smith"));
        Assert.Equal("Smith, Ann", PersonName.NameFullReverse("Ann", "", "Smith"));
        // A middle name of only a space counts as empty, so no comma or extra space is added.
        Assert.Equal("Smith", PersonName.NameFullReverse("", " ", "Smith"));
        Assert.Equal(70, PersonAge.CalcAgeLast(PersonAge.CalcDateOfBirth(70)));
    }
}
