using UnityEngine;
using System;

namespace TELSALIA
{
    public class Constants
    {
        public const string shareDialogTitle = "Amazing Example";
        public const string shareDialogMsg = "This is a Superb Owesome Game! Check this Out.";
        public const string inviteDialogTitle = "Amazing Example";
        public const string inviteDialogMsg = "Let's Play this Great Fun Game!";
        //Since this is a sample and TELSALIA doesnt have a real score Hard coding the 
        //user score. 
        public static int userScore = 100;
        /// <summary>
        /// These Uri fields are built when the class is first used; a malformed string would throw
        /// at that point.
        /// </summary>
        public static Uri fbShareURI = new Uri("http://u3d.as/aRQ");
        public static Uri fbSharePicURI = new Uri("http://i.imgur.com/fPs7tnx.png");

    }
}
