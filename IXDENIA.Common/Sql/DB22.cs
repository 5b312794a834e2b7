/*
 * Entity Framework Core context over SQL Server that exposes the report, room card, summary, order
 * and arrange-reference tables. Its static constructor runs once, before any instance is used. It
 * stores the connection string, creates the database if it does not exist, and sets the shared
 * demo hotel and SsmId. It then seeds a zero current summary row for that hotel if none exists.
 */
#nullable disable

using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using IXDENIA.Common.Base.Helper;
using IXDENIA.Helper;

namespace IXDENIA.Sql;

public class DB22 : DbContext
{
    /// <summary>
    /// Set in the static constructor before the first instance is created, because OnConfiguring
    /// reads it.
    /// </summary>
    private static string _ConnectionString;

    static DB22()
    {
        _ConnectionString = ConstHelper.YKSecret.ConnectionString;
        // This instance is created while the static constructor is running, so it does not run the
        // constructor again.
        using (var ctx = new DB22())
        {
            ctx.Database.EnsureCreated();
            var computerId = Utility.GetMacAddr_Local();
            // The TSsm and THotel built here are not added to the context. SsmId therefore takes
            // the unsaved key's int default, and Hotel is the in-memory demo hotel with Id -1.
            var ssm = new TSsm { ComputerId = computerId, HotelId = -1 };
            ssm.THotel = new THotel { Id = -1, Name = "演示宾馆", Address = "a", PmsName = "Demo", NickName = "演示宾馆", CorpId = "YOUR_CORP_ID", AreaCode = 330106 };
            SsmId = ssm.SsmId;
            Hotel = ssm.THotel;
            // If the set were null, null == false would be false, and no row would be seeded.
            if (ctx.RoomCardCurrentSummaries?.Any(ii => ii.HotelId == Hotel.Id) == false)
            {
                ctx.RoomCardCurrentSummaries.Add(new TRoomCardCurrentSummary { HotelId = Hotel.Id, DT = DateTime.Now, Rec = 0, Send = 0, UserName = "System" });
                ctx.SaveChanges();
            }
        }
    }
    public DbSet<TReport> Reports { get; set; }
    public DbSet<TRoomCard> RoomCards { get; set; }
    public DbSet<TRoomCardSummary> RoomCardSummaries { get; set; }
    public DbSet<TRoomCardCurrentSummary> RoomCardCurrentSummaries { get; set; }
    public DbSet<TOrder> Orders { get; set; }
    public DbSet<TArrangeRef> ArrangeRefs { get; set; }

    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
    {
        optionsBuilder.UseSqlServer(_ConnectionString);
    }
    public static THotel Hotel { get; private set; }
    public static int SsmId { get; private set; }
    public static string UserId { get; private set; }
}
