/*
 * Adds a GetAddressFamily extension method to IPAddress that returns the address's AddressFamily
 * property.
 */
using System.Net;
using System.Net.Sockets;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

using uPLibrary.Networking.M2Mqtt;
using uPLibrary.Networking.M2Mqtt.Messages;
using uPLibrary.Networking.M2Mqtt.Exceptions;
using uPLibrary.Networking.M2Mqtt.Utility;

namespace uPLibrary.Networking.M2Mqtt
{
    public static class IPAddressUtility  
    {  
        //C# 3.0中引入Extension Method，一种特殊的静态方法。  
        //Extension Method的重点在于区分于普通的静态方法  
        //就是参数 this xxx x，  
        //this修饰符后面就是接收扩展方法的类型，也就是你要为哪种类型的实例扩展这个方法。  
        public static AddressFamily GetAddressFamily(this IPAddress ipAddress)  
        {  
            // Because extension methods can be invoked on a null reference, a null ipAddress
            // throws NullReferenceException here.
            return ipAddress.AddressFamily;  
        }  
    }
}
