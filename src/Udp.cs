/*
 * Adapts UdpClient's Begin/End asynchronous pairs for sending and receiving datagrams into F#
 * function objects. Each begin closure takes a tuple of completion callback and state and starts
 * the operation, and each end closure takes the IAsyncResult that the matching begin returned and
 * finishes it. A begin and end pair must share one UdpClient, since each End call is made on the
 * client its closure holds.
 */
using System;
using System.Net;
using System.Net.Sockets;
using Microsoft.FSharp.Core;

namespace Snmp
{
    public static partial class Api
    {
        /// <summary>
        /// Begin step of SendAsync: starts sending the datagram.
        /// </summary>
        internal class UdpSendBeginClosure : FSharpFunc<Tuple<AsyncCallback, object>, IAsyncResult>
        {
            public UdpClient udp;
            public byte[] bytes;
            public IPEndPoint toEndPoint;
            internal UdpSendBeginClosure(UdpClient udp, byte[] bytes, IPEndPoint toEndPoint)
            {
                this.udp = udp;
                this.bytes = bytes;
                this.toEndPoint = toEndPoint;
            }
            public override IAsyncResult Invoke(Tuple<AsyncCallback, object> callbackAndState)
            {
                // The whole array is sent, its length taken from bytes, to the endpoint given at
                // construction; Item1 and Item2 are passed on as the callback and its state.
                return udp.BeginSend(bytes, bytes.Length, toEndPoint, callbackAndState.Item1, callbackAndState.Item2);
            }
        }

        /// <summary>
        /// End step of SendAsync: the number of bytes sent.
        /// </summary>
        internal class UdpSendEndClosure : FSharpFunc<IAsyncResult, int>
        {
            public UdpClient udp;
            internal UdpSendEndClosure(UdpClient udp)
            {
                this.udp = udp;
            }
            public override int Invoke(IAsyncResult ar)
            {
                return udp.EndSend(ar);
            }
        }

        /// <summary>
        /// Begin step of ReceiveAsync: starts waiting for a datagram.
        /// </summary>
        internal class BeginReceiveFunc : FSharpFunc<Tuple<AsyncCallback, object>, IAsyncResult>
        {
            public UdpClient udp;
            internal BeginReceiveFunc(UdpClient udp)
            {
                this.udp = udp;
            }
            public override IAsyncResult Invoke(Tuple<AsyncCallback, object> callbackAndState)
            {
                return udp.BeginReceive(callbackAndState.Item1, callbackAndState.Item2);
            }
        }

        /// <summary>
        /// End step of ReceiveAsync: the datagram, with the sender written into the endpoint ref.
        /// </summary>
        internal class EndReceiveFunc : OptimizedClosures.FSharpFunc<IAsyncResult, FSharpRef<IPEndPoint>, byte[]>
        {
            public UdpClient udp;
            internal EndReceiveFunc(UdpClient udp)
            {
                this.udp = udp;
            }
            public override byte[] Invoke(IAsyncResult ar, FSharpRef<IPEndPoint> endPoint)
            {
                // EndReceive needs a ref variable, so the endpoint is copied into a local, filled
                // in with the sender's address, and written back so the caller reads the sender
                // from the ref after the call.
                IPEndPoint sender = endPoint.contents;
                byte[] bytes = udp.EndReceive(ar, ref sender);
                endPoint.contents = sender;
                return bytes;
            }
        }
    }
}
