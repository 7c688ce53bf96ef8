-- A panel's script (package LUA/UI/t6_panel.lua) as UIScript runs it: it notes each lifecycle call.
local panel = {}

function panel:Awake(go)
    self.events = "Awake"
    self.name = go.name
end

function panel:Start(go, param1, param2)
    self.events = self.events .. ",Start"
    self.params = param1 * 10 + param2
end

function panel:OnDestroy(go)
    Globals.t6PanelDestroyed = (Globals.t6PanelDestroyed or 0) + 1
end

return panel
