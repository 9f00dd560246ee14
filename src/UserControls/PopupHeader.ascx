<%@ Control Language="C#" Inherits="UserControls_PopupHeader" %>
<div class="popupHeader"><%: Page.Title %></div>
