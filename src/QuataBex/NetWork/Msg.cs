/*
 * Holds a status code and message returned by a request. The parameterless constructor defaults to
 * code −1 with an error message.
 */
using UnityEngine;

namespace QuataBex.NetWork
{
    /// <summary>
    /// 保存返回值
    /// </summary>
    public class Msg
    {
        //状态码
        public int Code { get; set; }
        //返回值的信息
        public string Message { get; set; }
        public Msg(int code, string message)
        {
            this.Code = code;
            this.Message = message;
        }

        public Msg() : this(-1, "返回值错误")
        {
        }

    }
}
