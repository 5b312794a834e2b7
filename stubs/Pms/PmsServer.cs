// PMS 替身：代替 Config.Url 所指的酒店PMS服务器（通用PMS接口），在 127.0.0.1 上的一个小 HTTP 服务器。
// 从自己的数据文件（房型、带门锁代码的房间、在住登记及其客人）回答 GET /roomtypes、/rooms、
// /checkin?idNo=… 和 /checkin?roomNo=…；每个请求要带正确的 hotelId 和 secret，否则拒绝。
// 回答都是 {"Code":0,"Message":"","Data":…}，Code 不为0表示失败。
using System.Net;
using System.Text;
using System.Text.Json.Nodes;

namespace EvleNex.Pms.Stub;

public class PmsServer(string dataFile)
{
    readonly HttpListener _Listener = new();

    public void Start(int port)
    {
        _Listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        _Listener.Start();
        _ = Task.Run(async () =>
        {
            while (_Listener.IsListening)
            {
                var ctx = await _Listener.GetContextAsync();
                var buffer = Encoding.UTF8.GetBytes(Answer(ctx.Request).ToJsonString());
                ctx.Response.ContentType = "application/json; charset=utf-8";
                await ctx.Response.OutputStream.WriteAsync(buffer);
                ctx.Response.Close();
            }
        });
    }

    public void Stop() => _Listener.Stop();

    JsonObject Answer(HttpListenerRequest request)
    {
        var data = JsonNode.Parse(File.ReadAllText(dataFile))!;
        var q = request.QueryString;
        if (q["hotelId"] != (string)data["HotelId"]! || q["secret"] != (string)data["Secret"]!)
            return Result(1, "酒店ID或秘钥错误", null);

        var checkins = data["Checkins"]!.AsArray();
        return request.Url!.AbsolutePath.TrimEnd('/') switch
        {
            "/roomtypes" => Result(0, "", data["RoomTypes"]),
            "/rooms" => Result(0, "", data["Rooms"]),
            "/checkin" when q["idNo"] is string idNo =>
                Result(0, "", checkins.FirstOrDefault(ii => ii!["IdCards"]!.AsArray().Any(c => string.Equals((string)c!["No"]!, idNo, StringComparison.OrdinalIgnoreCase)))),
            "/checkin" when q["roomNo"] is string roomNo =>
                Result(0, "", checkins.FirstOrDefault(ii => (string)ii!["RoomNo"]! == roomNo)),
            _ => Result(404, "没有这个接口：" + request.Url.AbsolutePath, null),
        };
    }

    static JsonObject Result(int code, string message, JsonNode? data) =>
        new() { ["Code"] = code, ["Message"] = message, ["Data"] = data?.DeepClone() };
}
