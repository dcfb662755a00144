namespace VelteRel.Prinevik.Common.Device.CID
{
    partial class uctrlLGOCX
    {
        /// <summary> 
        /// 필요한 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 디자이너에서 생성한 코드

        /// <summary> 
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uctrlLGOCX));
            this.axTASBaseOpenApi = new AxTASBASEOPENAPILib.AxTASBaseOpenApi();
            ((System.ComponentModel.ISupportInitialize)(this.axTASBaseOpenApi)).BeginInit();
            this.SuspendLayout();
            // 
            // axTASBaseOpenApi
            // 
            this.axTASBaseOpenApi.Enabled = true;
            this.axTASBaseOpenApi.Location = new System.Drawing.Point(3, 3);
            this.axTASBaseOpenApi.Name = "axTASBaseOpenApi";
            this.axTASBaseOpenApi.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axTASBaseOpenApi.OcxState")));
            this.axTASBaseOpenApi.Size = new System.Drawing.Size(47, 32);
            this.axTASBaseOpenApi.TabIndex = 2;
            this.axTASBaseOpenApi.SendNetworkErrorEvent += new System.EventHandler(this.axTASBaseOpenApi_ReadyStateChange);
            this.axTASBaseOpenApi.SendEtcEvent += new AxTASBASEOPENAPILib._DTASBaseOpenApiEvents_SendEtcEventEventHandler(this.axTASBaseOpenApi_SendEtcEvent);
            this.axTASBaseOpenApi.ReadyStateChange += new System.EventHandler(this.axTASBaseOpenApi_ReadyStateChange);
            this.axTASBaseOpenApi.SendPeerMsgEvent += new AxTASBASEOPENAPILib._DTASBaseOpenApiEvents_SendPeerMsgEventEventHandler(this.axTASBaseOpenApi_SendPeerMsgEvent);
            this.axTASBaseOpenApi.SendDtmfEvent += new AxTASBASEOPENAPILib._DTASBaseOpenApiEvents_SendDtmfEventEventHandler(this.axTASBaseOpenApi_SendDtmfEvent);
            this.axTASBaseOpenApi.SendLoginResultEvent += new AxTASBASEOPENAPILib._DTASBaseOpenApiEvents_SendLoginResultEventEventHandler(this.axTASBaseOpenApi_SendLoginResultEvent);
            this.axTASBaseOpenApi.SendChannelListEvent += new AxTASBASEOPENAPILib._DTASBaseOpenApiEvents_SendChannelListEventEventHandler(this.axTASBaseOpenApi_SendChannelListEvent);
            this.axTASBaseOpenApi.SendRingEvent += new AxTASBASEOPENAPILib._DTASBaseOpenApiEvents_SendRingEventEventHandler(this.axTASBaseOpenApi_SendRingEvent);
            this.axTASBaseOpenApi.SendCmdErrorEvent += new AxTASBASEOPENAPILib._DTASBaseOpenApiEvents_SendCmdErrorEventEventHandler(this.axTASBaseOpenApi_SendCmdErrorEvent);
            this.axTASBaseOpenApi.SendChannelOutEvent += new AxTASBASEOPENAPILib._DTASBaseOpenApiEvents_SendChannelOutEventEventHandler(this.axTASBaseOpenApi_SendChannelOutEvent);
            this.axTASBaseOpenApi.SendCommandResultEvent += new AxTASBASEOPENAPILib._DTASBaseOpenApiEvents_SendCommandResultEventEventHandler(this.axTASBaseOpenApi_SendCommandResultEvent);
            // 
            // uctrlLGOCX
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.axTASBaseOpenApi);
            this.Name = "uctrlLGOCX";
            this.Size = new System.Drawing.Size(51, 36);
            ((System.ComponentModel.ISupportInitialize)(this.axTASBaseOpenApi)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        public AxTASBASEOPENAPILib.AxTASBaseOpenApi axTASBaseOpenApi;
    }
}
