using IXDENIA.Extensions;
using IXDENIA.Models;

namespace EvleNex.Tests;

public class InfoIdCardTests
{
    [Fact]
    public void MaskedNameWithSexFromIdNumber()
    {
        Assert.Equal("张*丰(男)", new InfoIdCard { TrueName = "张三丰", No = "110101199001011234" }.GetPrivateTrueNameAndSex());
        Assert.Equal("李*(女)", new InfoIdCard { TrueName = "李四", No = "110101199001011224" }.GetPrivateTrueNameAndSex());
        Assert.Equal("无名氏(？)", new InfoIdCard { No = "1101011990" }.GetPrivateTrueNameAndSex());
    }

    [Theory]
    [InlineData("110101199001011234", "男")]
    [InlineData("110101199001011224", "女")]
    [InlineData("1101011990010112X4", "？")]
    [InlineData("110101900101123", "？")]
    public void SexIsReadFromThe17thDigitOfAn18DigitNumber(string no, string sex)
    {
        Assert.Equal(sex, new InfoIdCard { No = no }.GetSex());
    }
}
