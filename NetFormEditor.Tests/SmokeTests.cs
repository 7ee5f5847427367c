using System.Windows.Forms;
using ResxReader40;
using Xunit;

public class SmokeTests
{
    [Fact]
    public void Reads()
    {
        var reader = new ResourceReader20();
        reader.HandleResxEntities("Data/Form1.resx");
        Assert.Equal(12, reader.LstEntites.Count);
        var f = new Form();
        f.Show();
        Application.DoEvents();
        Assert.True(f.Visible);
        f.Close();
    }
}
