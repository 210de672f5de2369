using System;

namespace PelviTec.Common.Entidades
{
    /// <summary>
    /// Model para la entidad Apikey
    /// </summary>
    public class Apikey
    {

    
        /// <summary>
        /// Email and ApiKey are the only fields on this entity.
        /// </summary>
        public String Email { get; set; }
        public String ApiKey { get; set; }


    }


    }
