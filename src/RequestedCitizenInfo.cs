/*
 * Describes one requested item of citizen information by its type and whether it is mandatory.
 */
using System;

namespace MDAS
{
    /**
     * MDASへの要求情報にまつわるオブジェクト
     */
    public class RequestedCitizenInfo
    {
        public InfoType infoType;
        public Boolean isMandatory;
        public RequestedCitizenInfo(InfoType infoType, Boolean isMandatory_)
        {
            this.infoType = infoType;
            isMandatory = isMandatory_;
        }

        /// <summary>
        /// Leaves isMandatory false until it is set.
        /// </summary>
        public RequestedCitizenInfo() { }
    }
}
